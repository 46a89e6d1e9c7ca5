/*
 * Renders an RSS feed as a list of links: Render reads the XML at RssAdresi into a DataSet, walks
 * the rows of its item table and writes one encoded anchor per item. Kategorisi and YayinTarihi
 * are per-user personalizable settings that sit beside the feed address in the property editor.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Data;


namespace WebPartKontrollerim
    {
        public enum Kategori { Kitap, Kozmetik, Otomobil };
        [ToolboxData("<{0}:RssPart runat=server></{0}:RssPart>")]
        public class BizimRssPart : WebPart
        {
            #region properties
            private string _rssAdresi;


            [WebDisplayName("Rss Adresi")]
            [Personalizable(PersonalizationScope.User, false)]
            [WebBrowsable(true)]
            [WebDescription("Rss bilgilerinin alınacağı web adresidir.")]
            public string RssAdresi
            {
                get { return _rssAdresi; }
                set { _rssAdresi = value; }
            }


            private Kategori _kategorisi;
            [WebBrowsable(true)]
            [Personalizable(PersonalizationScope.User, false)]
            [WebDisplayName("Ürün Kategorisi")]
            [WebDescription("Bakmak istediğiniz ürün kategorisini seçin")]
            public Kategori Kategorisi
            {
                get { return _kategorisi; }
                set { _kategorisi = value; }
            }

            private DateTime _yayinTarihi;
            [WebDisplayName("Son gösterim zamanı")]
            [WebDescription("Rss adresinin son gösterileceği tarih")]
            [Personalizable(PersonalizationScope.User, false)]
            [WebBrowsable(true)]
            public DateTime YayinTarihi
            {
                get { return _yayinTarihi; }
                set { _yayinTarihi = value; }
            }
            #endregion

        protected override void Render(HtmlTextWriter writer)
        {
            // With no address set, the part writes nothing at all, not even the error text.
            if (!string.IsNullOrEmpty(RssAdresi))
                try
                {
                    #region veriyi xml path'den çek
                    var xmlReader = XmlReader.Create(RssAdresi);

                    // ReadXml infers tables from element names, so every item element of the feed
                    // becomes a row of a table named item, with its title and link children as
                    // columns.
                    DataSet ds = new DataSet();
                    using (xmlReader)
                        ds.ReadXml(xmlReader);
                    #endregion
                    #region feedleri döngüye sok sırayla ekrana bas
                    // A feed without item elements leaves that table absent, so the indexer yields
                    // null and the catch below takes over.
                    foreach (DataRow row in ds.Tables["item"].Rows)
                    {
                        var title = row["title"].ToString();
                        var link = row["link"].ToString();
                        Uri adres; //yalnız http(s) bağlantılar, javascript: gibileri açılmaz
                        // A relative link, an unparsable one or any scheme other than http and
                        // https is replaced by #, so the anchor goes nowhere.
                        if (!Uri.TryCreate(link, UriKind.Absolute, out adres) || (adres.Scheme != Uri.UriSchemeHttp && adres.Scheme != Uri.UriSchemeHttps))
                            link = "#";

                        writer.Write(string.Format("<a href='{0}'>{1}</a></br>", HttpUtility.HtmlAttributeEncode(link), HttpUtility.HtmlEncode(title)));
                    }
                    #endregion
                }
                catch //exception gerekli değil
                {
                    // Output is written as the loop goes, so a failure midway, such as a row
                    // lacking a title column, leaves the earlier links on the page, followed by
                    // this message.
                    writer.Write("Aaa...Houston? We have a problem");
                }
        }
        }
    }
