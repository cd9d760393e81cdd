/*
 * Checks, through xUnit, that the converter returns an empty string for bodies it turns away, and
 * uses reflection to check which part of a body its private extraction step keeps.
 */
using System.Reflection;
using Xunit;

namespace NSHTMLToRTFConverter
{
    /// <summary>
    ///  Tests of the bodies that the converter turns away and of the html extraction rule.
    /// </summary>
    public class HTMLToRTFConverterTests
    {
        [Fact]
        public void BodiesWithoutAUsableHtmlPartGiveEmpty()
        {
            HTMLToRTFConverter converter = new HTMLToRTFConverter();
            Assert.Equal("", converter.ConvertHtmlToRtf("Plain text mail, no markup."));
            // The test expects this body to be turned away even though it holds complete html
            // markup.
            Assert.Equal("", converter.ConvertHtmlToRtf("see imgrefurl=x <html><body>Hi</body></html>"));
            Assert.Equal("", converter.ConvertHtmlToRtf(null));
        }

        [Fact]
        public void ExtractionKeepsEverythingFromTheFirstHtmlTagInAnyCase()
        {
            // Renaming this private method makes GetMethod return null, so the test fails when
            // Invoke is called.
            MethodInfo method = typeof(HTMLToRTFConverter).GetMethod("GetActualHTMLStringFromInputString",
                BindingFlags.NonPublic | BindingFlags.Instance);
            string result = (string)method.Invoke(new HTMLToRTFConverter(),
                new object[] { "Header text\r\n<HTML><body>Hi</body></HTML><html>again</html>" });
            // The header is dropped, and the uppercase first tag is matched.
            Assert.Equal("<HTML><body>Hi</body></HTML><html>again</html>", result);
        }
    }
}
