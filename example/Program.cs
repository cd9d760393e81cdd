using System;
using System.IO;

namespace NSHTMLToRTFConverter
{
    /// <summary>
    ///  Example program: converts the mail body in the file named by the first argument to RTF.
    /// </summary>
    public class Program
    {
        /// <summary>
        ///  Reads the mail body, converts it and writes the RTF to standard output.
        /// </summary>
        /// <param name="args">args[0] is the path of the file holding the mail body</param>
        [STAThread]
        public static void Main(string[] args)
        {
            string body = File.ReadAllText(args[0]);
            Console.WriteLine(new HTMLToRTFConverter().ConvertHtmlToRtf(body));
        }
    }
}
