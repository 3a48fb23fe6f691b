// Stands in for the claims server's report engine, which can't be had here: a minimal hand-written
// PDF 1.4 writer (Helvetica text lines on A4 pages) for the voucher report.
using System.Text;

namespace ClaimsApi;

public static class Pdf
{
    const int LinesPerPage = 46, Width = 92;

    public static byte[] FromLines(string title, IEnumerable<string> lines)
    {
        var pages = lines.SelectMany(Wrap).Chunk(LinesPerPage).ToList();
        if (pages.Count == 0) pages.Add([]);
        var objects = new List<string>
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            $"<< /Type /Pages /Kids [{string.Join(" ", pages.Select((_, i) => $"{4 + 2 * i} 0 R"))}] /Count {pages.Count} >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
        };
        for (var i = 0; i < pages.Count; i++)
        {
            var text = new StringBuilder($"BT\n/F1 16 Tf\n50 790 Td\n({Escape(title)}) Tj\n/F1 11 Tf\n15 TL\nT*\nT*\n");
            foreach (var line in pages[i]) text.Append($"({Escape(line)}) Tj\nT*\n");
            text.Append($"ET\nBT\n/F1 9 Tf\n50 30 Td\n(Page {i + 1} of {pages.Count}) Tj\nET");
            objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {5 + 2 * i} 0 R >>");
            objects.Add($"<< /Length {text.Length} >>\nstream\n{text}\nendstream");
        }
        // Latin-1 text: one byte per character, so string lengths are byte offsets.
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Count; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets) pdf.Append($"{offset:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }

    static IEnumerable<string> Wrap(string line)
    {
        var rest = line ?? "";
        while (rest.Length > Width)
        {
            var cut = rest.LastIndexOf(' ', Width);
            if (cut <= 0) cut = Width;
            yield return rest[..cut];
            rest = rest[cut..].TrimStart();
        }
        yield return rest;
    }

    static string Escape(string s)
    {
        var latin1 = new string(s.Select(c => c > 255 ? '?' : char.IsControl(c) ? ' ' : c).ToArray());
        return latin1.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
    }
}
