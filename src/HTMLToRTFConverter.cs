using System;
using System.Windows.Forms;

namespace NSHTMLToRTFConverter
{
    /// <summary>
    ///  A class to convert html string to Rtf equivalent.
    /// </summary>
    public class HTMLToRTFConverter
    {
        /// <summary>
        ///  A method to copy the data in System clipboard to a dataobject.
        /// </summary>
        /// <param name="newDataObject">Out parameter, is an instance of DataObject class. It contains the copied attributes. </param>
        /// <returns>In case of failure return false, else true </returns>
        private bool CopyClipBoardData(out DataObject newDataObject)
        {
            bool copyStatus = false;
            newDataObject   = new DataObject();
            try
            {
                IDataObject dataObject  = Clipboard.GetDataObject();
                string[]    dataFormats = dataObject.GetFormats();
                foreach (string currDataFormat in dataFormats)
                {
                    // Enhanced metafile data is left out of the snapshot, so that format is not
                    // restored afterwards.
                    if (currDataFormat != DataFormats.EnhancedMetafile)
                    {
                        newDataObject.SetData(currDataFormat, dataObject.GetData(currDataFormat));
                    }
                }
                copyStatus = true;
            }
            catch (Exception)
            {
            }
            return copyStatus;
        }

        /// <summary>
        ///  Method to get the actual html part from the mail body.
        /// </summary>
        /// <param name="inputString">input string, mail body</param>
        /// <returns>Html string detected from the inputString</returns>
        private string GetActualHTMLStringFromInputString(string inputString)
        {
            string htmlString = "";
            int htmlStringStartIndex = inputString.IndexOf("<html", StringComparison.OrdinalIgnoreCase);
            if (htmlStringStartIndex >= 0)
            {
                // Any body containing "imgrefurl" anywhere, even before the html tag, yields an
                // empty string and therefore an empty conversion.
                int imgRefUrlIndex = inputString.IndexOf("imgrefurl", StringComparison.OrdinalIgnoreCase);
                if (imgRefUrlIndex < 0)
                {
                    // Everything from the first "<html" onward is kept; text before it is dropped.
                    htmlString = inputString.Substring(htmlStringStartIndex);
                }
            }
            return htmlString;
        }

        /// <summary>
        ///  Method to convert html string to rtf string.
        /// </summary>
        /// <param name="inputString">input html string</param>
        /// <returns>RTF string. Returns empty in case of failure</returns>
        public string ConvertHtmlToRtf(string inputString)
        {
            string Result = "";
            WebBrowser webBrowser = null;
            // Every failure, including a null input, is swallowed and gives an empty result.
            try
            {
                string actualHtmlString = GetActualHTMLStringFromInputString(inputString);
                if (!string.IsNullOrEmpty(actualHtmlString))
                {
                    webBrowser = new WebBrowser();
                    if (webBrowser != null)
                    {
                        webBrowser.ScriptErrorsSuppressed = true;
                    }
                    webBrowser.DocumentText = actualHtmlString;
                    // Setting DocumentText loads asynchronously; pumping messages until the
                    // document reports the same text keeps the select-and-copy from running on an
                    // empty page. The loop has no timeout, so a page that never matches never
                    // returns.
                    while (webBrowser.DocumentText != actualHtmlString)
                    {
                        Application.DoEvents();
                    }

                    // Copy Clipboard content to a Data Object, it will be set again to the clipboard
                    DataObject newClipboardDataObject;
                    // The earlier clipboard is snapshotted first; if that fails, the browser copy
                    // is skipped so the user's clipboard is never overwritten without a way to
                    // restore it.
                    bool copyStatus = CopyClipBoardData(out newClipboardDataObject);
                    if (copyStatus)
                    {
                        try
                        {
                            webBrowser.Document.ExecCommand("SelectAll", false, null);
                            webBrowser.Document.ExecCommand("Copy", false, null);
                            // Only an RTF format produced by the copy is read; otherwise Result stays
                            // empty but the clipboard is still restored.
                            if (Clipboard.ContainsText(TextDataFormat.Rtf))
                            {
                                Result = (string)Clipboard.GetData(DataFormats.Rtf);
                            }
                        }
                        finally
                        {
                            // Restored even when the select-all, copy or read above throws.
                            // Passing true keeps the restored data on the clipboard after this process
                            // exits.
                            Clipboard.SetDataObject(newClipboardDataObject, true);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The browser holds native resources; release them on every path.
                if (webBrowser != null)
                {
                    webBrowser.Dispose();
                }
            }
            return Result;
        }
    }
}
