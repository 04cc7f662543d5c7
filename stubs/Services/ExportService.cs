// Stand-in for the app's export SOAP service: ExportFile builds a real .xlsx from the sheetData it receives, keeps it, serves it by GET and answers its URL.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Services
{
    public static class ExportService
    {
        private static readonly XNamespace ns = "blackboardcalculator";
        private static readonly XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private static readonly XNamespace rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private static readonly XNamespace pkg = "http://schemas.openxmlformats.org/package/2006/relationships";

        public static string ExportFolder => Path.Combine(OutsideServices.Folder, "export");

        internal static void Handle(HttpListenerContext context, Uri address)
        {
            if (context.Request.HttpMethod == "GET")
            {
                var file = Path.Combine(ExportFolder, Path.GetFileName(context.Request.Url.AbsolutePath));
                if (!context.Request.Url.AbsolutePath.StartsWith("/files/") || !File.Exists(file)) { context.Response.StatusCode = 404; return; }
                var bytes = File.ReadAllBytes(file);
                context.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                return;
            }
            var content = (string)OutsideServices.ReadBody(context.Request).Element(ns + "excelContent");
            var name = Guid.NewGuid().ToString("N") + ".xlsx";
            Directory.CreateDirectory(ExportFolder);
            WriteWorkbook(content, Path.Combine(ExportFolder, name));
            var url = new Uri(address, "/files/" + name).ToString();
            Console.WriteLine("[Export service] " + url);
            OutsideServices.Reply(context.Response, new XElement(ns + "ExportFileResponse", new XElement(ns + "ExportFileResult", url)));
        }

        // sheetData as Controller.ElementExport writes it (namespace "x", formulas with '='), made SpreadsheetML.
        public static XElement ToSheetData(string excelContent)
        {
            var sheetData = XElement.Parse(excelContent);
            foreach (var e in sheetData.DescendantsAndSelf().ToList())
            {
                e.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
                e.Name = main + e.Name.LocalName;
            }
            foreach (var c in sheetData.Descendants(main + "c").ToList())
            {
                var f = c.Element(main + "f");
                if (f != null && f.Value.StartsWith("=")) f.Value = f.Value.Substring(1);
                var v = c.Element(main + "v");
                if (v == null || c.Attribute("t") != null) continue;
                if (v.Value.Length == 0) v.Remove();
                else if (!double.TryParse(v.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                {
                    if (f != null) c.SetAttributeValue("t", "str");
                    else { c.SetAttributeValue("t", "inlineStr"); v.ReplaceWith(new XElement(main + "is", new XElement(main + "t", v.Value))); }
                }
            }
            return sheetData;
        }

        public static void WriteWorkbook(string excelContent, string path)
        {
            XNamespace types = "http://schemas.openxmlformats.org/package/2006/content-types";
            const string officeDocument = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
            const string sml = "application/vnd.openxmlformats-officedocument.spreadsheetml.";
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                Add(zip, "[Content_Types].xml", new XElement(types + "Types",
                    new XElement(types + "Default", new XAttribute("Extension", "rels"), new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
                    new XElement(types + "Default", new XAttribute("Extension", "xml"), new XAttribute("ContentType", "application/xml")),
                    new XElement(types + "Override", new XAttribute("PartName", "/xl/workbook.xml"), new XAttribute("ContentType", sml + "sheet.main+xml")),
                    new XElement(types + "Override", new XAttribute("PartName", "/xl/worksheets/sheet1.xml"), new XAttribute("ContentType", sml + "worksheet+xml")),
                    new XElement(types + "Override", new XAttribute("PartName", "/xl/styles.xml"), new XAttribute("ContentType", sml + "styles+xml"))));
                Add(zip, "_rels/.rels", Relationships(Tuple.Create("rId1", "officeDocument", "xl/workbook.xml")));
                Add(zip, "xl/workbook.xml", new XElement(main + "workbook", new XAttribute(XNamespace.Xmlns + "r", rel.NamespaceName),
                    new XElement(main + "sheets", new XElement(main + "sheet", new XAttribute("name", "Sheet1"), new XAttribute("sheetId", "1"), new XAttribute(rel + "id", "rId1")))));
                Add(zip, "xl/_rels/workbook.xml.rels", Relationships(Tuple.Create("rId1", "worksheet", "worksheets/sheet1.xml"), Tuple.Create("rId2", "styles", "styles.xml")));
                Add(zip, "xl/worksheets/sheet1.xml", new XElement(main + "worksheet", ToSheetData(excelContent)));
                Add(zip, "xl/styles.xml", XElement.Parse("<styleSheet xmlns='" + main.NamespaceName + "'>"
                    + "<fonts count='2'><font><sz val='11'/><name val='Calibri'/></font><font><b/><sz val='11'/><name val='Calibri'/></font></fonts>"
                    + "<fills count='2'><fill><patternFill patternType='none'/></fill><fill><patternFill patternType='gray125'/></fill></fills>"
                    + "<borders count='1'><border><left/><right/><top/><bottom/><diagonal/></border></borders>"
                    + "<cellStyleXfs count='1'><xf numFmtId='0' fontId='0' fillId='0' borderId='0'/></cellStyleXfs>"
                    + "<cellXfs count='2'><xf numFmtId='0' fontId='0' fillId='0' borderId='0' xfId='0'/><xf numFmtId='0' fontId='1' fillId='0' borderId='0' xfId='0' applyFont='1'/></cellXfs>"
                    + "<cellStyles count='1'><cellStyle name='Normal' xfId='0' builtinId='0'/></cellStyles></styleSheet>"));
            }

            XElement Relationships(params Tuple<string, string, string>[] items) => new XElement(pkg + "Relationships", items.Select(i =>
                new XElement(pkg + "Relationship", new XAttribute("Id", i.Item1), new XAttribute("Type", officeDocument + i.Item2), new XAttribute("Target", i.Item3))));
        }

        private static void Add(ZipArchive zip, string name, XElement root)
        {
            using (var stream = zip.CreateEntry(name).Open())
                new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), root).Save(stream);
        }
    }
}
