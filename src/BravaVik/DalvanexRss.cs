/*
 * An ASP.NET web part that keeps one URL per user through personalization and renders a fixed bold
 * message, followed by that URL as encoded text when one is set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BravaVik
{
    [ToolboxData("<{0}:DalvanexRssPart runat=server></{0}:DalvanexRssPart>")]
    public class DalvanexRss : WebPart
    {
        private string _rssUrl;

        /// <summary>
        /// User-scoped personalization means each user stores and edits an individual value in the
        /// browsable property editor.
        /// </summary>
        [WebDisplayName("Rss Adresi")]
        [Personalizable(PersonalizationScope.User)]
        [WebBrowsable(true)]
        [WebDescription("Bilgilerini almak istediğimiz Rss adresi")]
        public string RssUrl
        {
            get { return _rssUrl; }

            set { _rssUrl = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<b>Burada RSS bilgisi gösterilecek</b>");
            // A null or empty URL renders only the message.
            if (!String.IsNullOrEmpty(RssUrl))
            {
                writer.Write("</br>");
                // Encoding shows any markup typed into the URL as literal text.
                writer.WriteEncodedText(RssUrl);
            }
        }

    }
}
