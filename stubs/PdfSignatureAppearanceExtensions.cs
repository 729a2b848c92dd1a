// Stand-in for two members of the customised iTextSharp that PDFTrustSigner was written against and
// that no registry serves: PdfSignatureAppearance.SignAllPages and PreClose(sizes, pages). C# 14
// extension members over the served port (iTextSharp.LGPLv2.Core); with SignAllPages set, the
// visible signature's appearance is drawn on every page, and the rest is the port's PreClose.
using System.Runtime.CompilerServices;
using System.util;
using iTextSharp.text.pdf;

public static class PdfSignatureAppearanceExtensions
{
    private static readonly ConditionalWeakTable<PdfSignatureAppearance, StrongBox<bool>> allPages = new ConditionalWeakTable<PdfSignatureAppearance, StrongBox<bool>>();

    extension(PdfSignatureAppearance appearance)
    {
        public bool SignAllPages
        {
            get { return allPages.GetOrCreateValue(appearance).Value; }
            set { allPages.GetOrCreateValue(appearance).Value = value; }
        }

        public void PreClose(NullValueDictionary<PdfName, int> exclusionSizes, int pages)
        {
            if (appearance.SignAllPages && !appearance.IsInvisible())
            {
                for (int page = 1; page <= pages; page++)
                {
                    if (page != appearance.Page)
                        appearance.Stamper.GetOverContent(page).AddTemplate(appearance.GetAppearance(), appearance.Rect.Left, appearance.Rect.Bottom);
                }
            }
            appearance.PreClose(exclusionSizes);
        }
    }
}
