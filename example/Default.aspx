<%@ Page Language="C#" %>
<%@ Import Namespace="System.Web.UI.WebControls.WebParts" %>
<%@ Register TagPrefix="brava" Namespace="BravaVik" Assembly="BravaVik" %>
<%@ Register TagPrefix="bizim" Namespace="WebPartKontrollerim" Assembly="WebPartKontrollerim" %>
<%--
    Mono'nun System.Web'inde WebPartManager, WebPartZone ve kişiselleştirme yok: parçalar doğrudan formda,
    ayarları etiketlerinde; ResimPart'ın verb'lerini sayfa, WebPartZone'un yaptığı gibi, düğme olarak gösterir.
    Mono'nun WebPart.Direction'ı NotImplementedException atar ve Panel'in başlangıç etiketi onu okur:
    ResimPart'ın tablosunu sayfa kendisi gösterir, parçayı ağaçtan çıkarır.
--%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        rss.RssAdresi = new Uri(Request.Url, "ornek.xml").ToString();
    }

    protected void VerbTiklandi(object sender, RepeaterCommandEventArgs e)
    {
        var verb = resim.Verbs[e.Item.ItemIndex];
        verb.ServerClickHandler(verb, new WebPartEventArgs(resim));
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        verbler.DataSource = resim.Verbs;
        verbler.DataBind();
    }

    protected override void OnPreRenderComplete(EventArgs e)
    {
        base.OnPreRenderComplete(e);
        //Mono'da resim.Controls Part'ın kendi Controls'u, ResimPart'ın doldurduğu ağaç değil
        var cocuklar = ((Control)resim).Controls;
        while (cocuklar.Count > 0)
            resimler.Controls.Add(cocuklar[0]);
        resim.Parent.Controls.Remove(resim);
    }
</script>
<html>
<head><meta charset="utf-8" /><title>Web part kontrollerim</title></head>
<body>
    <form runat="server">
        <h3>DalvanexRss</h3>
        <brava:DalvanexRss ID="dalvanex" runat="server" RssUrl="https://example.com/rss?kategori=kitap&amp;sayi=3" />
        <h3>BizimRssPart</h3>
        <bizim:BizimRssPart ID="rss" runat="server" />
        <h3>ResimPart</h3>
        <asp:Repeater ID="verbler" runat="server" OnItemCommand="VerbTiklandi">
            <ItemTemplate>
                <asp:Button runat="server" Text='<%# ((bool)Eval("Checked") ? "✓ " : "") + Eval("Text") %>' />
            </ItemTemplate>
        </asp:Repeater>
        <bizim:ResimPart ID="resim" runat="server" Kategori="araba" GosterilecekResimSayisi="3" />
        <asp:PlaceHolder ID="resimler" runat="server" />
    </form>
</body>
</html>
