/*
 * Tests for three web parts. Each test renders a part to an HTML string through Ciz and compares
 * it with an exact expected string. Each test instance gets its own temporary folder, and Dispose
 * removes it. The ResimPart tests first build a fake image folder and an HttpContext with
 * ResimPartOlustur, then pull the generated Table out through Tablo.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BravaVik;
using WebPartKontrollerim;
using Xunit;

namespace WebParts.Tests
{
    public class WebPartTestleri : IDisposable
    {
        /// <summary>
        /// A random folder name per instance keeps the feed and image files of different tests
        /// apart, because xUnit creates a new instance for each test.
        /// </summary>
        private readonly string _klasor = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public WebPartTestleri()
        {
            Directory.CreateDirectory(_klasor);
        }

        public void Dispose()
        {
            // ResimPartOlustur sets the static HttpContext.Current, so it is cleared here to keep
            // it from leaking into later tests.
            HttpContext.Current = null;
            Directory.Delete(_klasor, true);
        }

        /// <summary>
        /// Returns everything the control writes, so any extra whitespace or markup makes the exact
        /// assertions fail.
        /// </summary>
        private static string Ciz(Control part)
        {
            var sw = new StringWriter();
            part.RenderControl(new HtmlTextWriter(sw));
            return sw.ToString();
        }

        [Fact]
        public void DalvanexRss_YerTutucuVeKodlanmisAdresiYazar()
        {
            var part = new DalvanexRss();
            Assert.Equal("<b>Burada RSS bilgisi gösterilecek</b>", Ciz(part));

            part.RssUrl = "http://a/?x=1&y=<b>";
            // The address is expected HTML-encoded, with & becoming &amp; and < and > becoming
            // &lt; and &gt;.
            Assert.Equal("<b>Burada RSS bilgisi gösterilecek</b></br>http://a/?x=1&amp;y=&lt;b&gt;", Ciz(part));
        }

        [Fact]
        public void BizimRssPart_FeeddekiOgeleriSiraylaBaglantiYapar()
        {
            var feed = Path.Combine(_klasor, "feed.xml");
            File.WriteAllText(feed, "<rss version='2.0'><channel><title>k</title>"
                + "<item><title>Bir</title><link>http://a/1</link></item>"
                + "<item><title>İki</title><link>http://a/2</link></item>"
                + "<item><title>Fiyat &lt; 100 TL &amp; kargo</title><link>http://a/3?sayfa=1&amp;sira=2</link></item></channel></rss>");

            var part = new BizimRssPart { RssAdresi = feed };

            // Links must follow feed order. Entities decoded from the XML must come out encoded
            // again, in both the href and the link text.
            Assert.Equal("<a href='http://a/1'>Bir</a></br><a href='http://a/2'>İki</a></br>"
                + "<a href='http://a/3?sayfa=1&amp;sira=2'>Fiyat &lt; 100 TL &amp; kargo</a></br>", Ciz(part));
            File.WriteAllText(feed, ""); //okuyucu açık kaldıysa paylaşım ihlali
        }

        [Fact]
        public void BizimRssPart_OkunamayanAdresteUyariYazar_AdresYoksaHicbirSey()
        {
            var part = new BizimRssPart { RssAdresi = Path.Combine(_klasor, "yok.xml") };
            // A missing file yields the warning text, while a null address yields no output at
            // all.
            Assert.Equal("Aaa...Houston? We have a problem", Ciz(part));

            part.RssAdresi = null;
            Assert.Equal("", Ciz(part));
        }

        private class SayfaIstegi : SimpleWorkerRequest
        {
            /// <summary>
            /// The application root "/" maps to the temp folder, and the response output is
            /// discarded.
            /// </summary>
            public SayfaIstegi(string klasor) : base("/", klasor, "Default.aspx", "", TextWriter.Null)
            {
            }

            //Mono uygulama dışında yol eşlemiyor
            public override string MapPath(string path)
            {
                // For example, "/images/araba/small" becomes the temp folder plus
                // images/araba/small.
                return Path.Combine(GetAppPathTranslated(), path.TrimStart('/'));
            }
        }

        private ResimPart ResimPartOlustur(Yon yon, int sayi)
        {
            var kucuk = Path.Combine(_klasor, "images", "araba", "small");
            Directory.CreateDirectory(kucuk);
            foreach (var ad in new[] { "a.png", "b.png", "c.png" })
                File.WriteAllText(Path.Combine(kucuk, ad), "");
            HttpContext.Current = new HttpContext(new SayfaIstegi(_klasor));

            // Only the small folder exists, yet the expected links still point into big.
            return new ResimPart { Kategori = ResimKategorisi.araba, CizimYonu = yon, GosterilecekResimSayisi = sayi };
        }

        private static Table Tablo(ResimPart part)
        {
            // FindControl forces child controls to be created, so the Table exists before it is
            // searched for.
            part.FindControl("yok");
            // Returns null when no Table was built, and throws if there is more than one.
            return ((Control)part).Controls.OfType<Table>().SingleOrDefault();
        }

        [Fact]
        public void ResimPart_DikeydeResimBasinaBirSatir_YataydaTekSatir()
        {
            var dikey = Tablo(ResimPartOlustur(Yon.DikeyYon, 3));
            Assert.Equal(new[] { 1, 1, 1 }, dikey.Rows.Cast<TableRow>().Select(r => r.Cells.Count));

            var yatay = Tablo(ResimPartOlustur(Yon.YatayYon, 3));
            var hucreler = yatay.Rows.Cast<TableRow>().Single().Cells.Cast<TableCell>().ToList();
            Assert.Equal(3, hucreler.Count);

            var beklenen = new[] { "a.png", "b.png", "c.png" }.Select(ad => string.Format(
                "<a href='http://127.0.0.1/images/araba/big/{0}' target='_blank'><img src='http://127.0.0.1/images/araba/small/{0}'/></a>", ad));
            // Cell order is not checked, only that each cell matches one of the three images.
            Assert.All(hucreler, h => Assert.Contains(h.Text, beklenen));
        }

        [Fact]
        public void ResimPart_SifirResimdeBirResim_KlasoruOlmayanKategorideTabloYok()
        {
            // A requested count of 0 still gives one row.
            Assert.Single(Tablo(ResimPartOlustur(Yon.DikeyYon, 0)).Rows);

            var part = ResimPartOlustur(Yon.DikeyYon, 3);
            part.Kategori = ResimKategorisi.komik;
            // The komik category has no folder on disk, so no Table is expected.
            Assert.Null(Tablo(part));
        }

        [Fact]
        public void ResimPart_VerblerYonuDegistirirVeIsaretler()
        {
            var part = new ResimPart();
            Func<string> isaretli = () => part.Verbs.Cast<WebPartVerb>().Single(v => v.Checked).Text;
            Assert.Equal(new[] { "Dikey Diz", "Yatay Diz" }, part.Verbs.Cast<WebPartVerb>().Select(v => v.Text));
            Assert.Equal("Dikey Diz", isaretli());

            foreach (var yon in new[] { Yon.YatayYon, Yon.DikeyYon })
            {
                // Indexing by the enum value requires the verbs to be in Yon order: Dikey at index
                // 0, Yatay at index 1.
                var verb = part.Verbs[(int)yon];
                // The click handler is called directly, with no page or postback involved.
                verb.ServerClickHandler(verb, new WebPartEventArgs(part));
                Assert.Equal(yon, part.CizimYonu);
                Assert.Equal(verb.Text, isaretli());
            }
        }
    }
}
