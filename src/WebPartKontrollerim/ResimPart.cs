/*
 * Shows randomly chosen pictures from one category folder next to the current page, laid out
 * vertically or horizontally. CreateChildControls derives both the virtual image URL and the
 * physical folder from the current request, lists the files in images/<category>/small through
 * DosyalariAl, and builds one table cell per pick with HucreOlustur. The layout direction is a
 * personalizable property that the two verbs exposed by Verbs switch through VerbUygula, and each
 * read of Verbs ticks the verb matching the current direction.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace WebPartKontrollerim
{


    public enum ResimKategorisi { araba, ucak, manzara, komik }
    public enum Yon { DikeyYon, YatayYon }

    [ToolboxData("<{0}:ResimPart runat=server></{0}:ResimPart>")]
    public class ResimPart : WebPart
    {
        private ResimKategorisi _kategori;
        [WebDescription("Bakmak istediğimiz resimlerin kategorisi")]
        [WebDisplayName("Resim Kategorisi")]
        [Personalizable(PersonalizationScope.User, false)]
        [WebBrowsable(true)]
        public ResimKategorisi Kategori
        {
            get { return _kategori; }
            set { _kategori = value; }
        }

        private int _gosterilecekResimSayisi;
        [WebDescription("Seçilen kategoride gösterilecek resim sayısı")]
        [WebBrowsable(true)]
        [Personalizable(PersonalizationScope.User, false)]
        [WebDisplayName("Resim Sayısı")]
        public int GosterilecekResimSayisi
        {
            // Both accessors clamp zero or negative values to 1, so the unset field (0) and an
            // entered -3 both show one picture.
            get { return (_gosterilecekResimSayisi <= 0 ) ? 1 : _gosterilecekResimSayisi;}
            set { _gosterilecekResimSayisi = (value <= 0 ) ? 1 : value; }
        }

        private Yon _cizimYonu;
        [WebDescription("Resimler dikey veya yatay gösterilebilmesini sağlar")]
        [Personalizable(PersonalizationScope.User, false)]
        [WebDisplayName("Resimlerin Yönü")]
        [WebBrowsable(true)]
        public Yon CizimYonu
        {
            get { return _cizimYonu; }
            set { _cizimYonu = value; }
        }

        protected override void CreateChildControls()
        {
            //resimlerin yerini bilmiyor uygulama webte çalışıyor
            //o nedenle sanal adreslere ihtiyacı var
            var adres = HttpContext.Current.Request.Url.ToString();
            adres = adres.Substring(0, adres.LastIndexOf('/'));

            var sanalResimAdresi = adres + "/images/" + Kategori.ToString();

            //images klasoründeki resimleri getir
            var fizikiKlasor = HttpContext.Current.Request.PhysicalPath;
            // The same cut on the disk path means the images folder is looked up beside the
            // physical page file.
            fizikiKlasor = fizikiKlasor.Substring(0, fizikiKlasor.LastIndexOf(Path.DirectorySeparatorChar));

            //rasgele şeçilen resimlerin sırası
            var sira = 0;
            try
            {
                #region resimleri dosyadan getir
                
                // A missing folder makes GetFiles throw, and the empty catch swallows it, so the
                // part renders nothing.
                var files = DosyalariAl(fizikiKlasor);
                var rast = new Random();


                #endregion

                var tablo = new Table();

                    // Vertical layout puts each picture in its own row, while the horizontal
                    // branch puts all cells into a single row that is added once after the loop.
                    if (CizimYonu == Yon.DikeyYon)
                    {
                        #region dikey

                        for (var i = 0; i < GosterilecekResimSayisi; i++)
                        {
                            var row = new TableRow();
                            // Random.Next(0, 0) returns 0, so an empty small folder makes
                            // HucreOlustur index files[0] and throw, again ending with no table.
                            // Picks are independent, so the same picture can appear more than
                            // once.
                            sira = rast.Next(0, files.Length);
                            var hucre = HucreOlustur(sanalResimAdresi, sira, files);
                            row.Cells.Add(hucre);
                            tablo.Rows.Add(row);
                        }

                        #endregion
                        
                    }
                    else if (CizimYonu == Yon.YatayYon)
                    {
                        #region yatay

                        var row = new TableRow();
                        for (var i = 0; i < GosterilecekResimSayisi; i++)
                        {
                            sira = rast.Next(0, files.Length);
                            var hucre = HucreOlustur(sanalResimAdresi, sira, files);
                            row.Cells.Add(hucre);
                        }

                        #region hepsi bir satıra eklendi
                        tablo.Rows.Add(row);
                        #endregion
                        #endregion
                    }
                

                
                #region kontrolleri ekranda göster
                Controls.Add(tablo);
                #endregion
            }
            catch
            {


            }
        }

        private static TableCell HucreOlustur(string sanalResimAdresi, int siraNo, FileInfo[] resimDosyalari)
        {

            // Only the small folder is listed, and the link reuses that file name under big,
            // opening it in a new window.
            var kucukResimYolu = sanalResimAdresi + "/small/" + resimDosyalari[siraNo].Name;
            var buyukResimYolu = sanalResimAdresi + "/big/" + resimDosyalari[siraNo].Name;

            var cell = new TableCell();
            cell.Text = string.Format("<a href='{0}' target='_blank'><img src='{1}'/></a>", buyukResimYolu, kucukResimYolu);
            return cell;
        }

        private FileInfo[] DosyalariAl(string fizikiKlasor)
        {
            var di = new DirectoryInfo(Path.Combine(fizikiKlasor, "images", Kategori.ToString(), "small"));
            return di.GetFiles();
        }
        #region webverb property for scripting
        private WebPartVerb vrbYatay;
        private WebPartVerb vrbDikey;
        private WebPartVerbCollection verbCollection;

        
        public override WebPartVerbCollection Verbs
        {
            get 
            {
                // Both verbs and the collection are built on first access only and are reused
                // afterwards.
                if (vrbYatay == null && vrbDikey == null)
                {
                    vrbDikey = new WebPartVerb("DikeyDizilim", new WebPartEventHandler(VerbUygula));
                    vrbYatay = new WebPartVerb("YatayDizilim", new WebPartEventHandler(VerbUygula));
                    vrbDikey.Text = "Dikey Diz";
                    vrbYatay.Text = "Yatay Diz";


                    var verbs = new WebPartVerb[] { vrbDikey, vrbYatay };
                    verbCollection = new WebPartVerbCollection(verbs);
                }


                // Checked is recomputed on every read, so the menu reflects any direction set by
                // VerbUygula since the last access.
                if (CizimYonu == Yon.DikeyYon)
                {
                    vrbDikey.Checked = true;
                    vrbYatay.Checked = false;
                }
                else if (CizimYonu == Yon.YatayYon)
                {
                    vrbDikey.Checked = false;
                    vrbYatay.Checked = true;
                }
                return verbCollection;
             }
        }

        public void VerbUygula(Object sender, WebPartEventArgs e)
        {

            // The ID given as the first WebPartVerb constructor argument tells which verb was
            // clicked, and any other ID leaves the direction unchanged.
            var cmdName = ((WebPartVerb)sender).ID;
            if (cmdName == "DikeyDizilim")
                CizimYonu = Yon.DikeyYon;
            else if (cmdName == "YatayDizilim")
                CizimYonu = Yon.YatayYon;
        }
        #endregion
    }
}
