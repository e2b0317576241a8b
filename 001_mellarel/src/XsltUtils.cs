/*
 * Runs XSLT stylesheets over XML strings, writing into an open stream, a named file or a string,
 * or transforms one file into another. Each call compiles its stylesheet anew, with the document()
 * function on and script off, and resolves includes through an XmlUrlResolver. The stream overload
 * passes the vehicle's base id and description as stylesheet parameters, and the file-name
 * overload opens a file and delegates to it. The string overload passes a title instead, and
 * HtmlDecodeTransform is that overload run with HtmlDecode.xslt.
 */
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using mellarel.WS;

namespace mellarel
{
    internal static class XsltUtils
    {
        internal static void RunTransform(string xmlInput, string xsltFilename, FileStream fsOut, MotorVehicle vehicle)
        {
            // Null or empty input becomes an empty root element, since XmlReader would fail on a
            // document with no root.
            if (string.IsNullOrEmpty(xmlInput))
                xmlInput = "<empty></empty>";

            // A copy of the input is saved beside the output page, named as the output stream's
            // file name plus .xml.
            File.WriteAllText(fsOut.Name + ".xml", xmlInput);

            var xsltSettings = new XsltSettings(enableDocumentFunction: true, enableScript: false);
            var compiledTransform = new XslCompiledTransform();
            compiledTransform.Load(xsltFilename, xsltSettings, new XmlUrlResolver());

            var args = new XsltArgumentList();
            args.AddParam("paramBaseVehicleId", "", vehicle.BaseVehicleId);
            args.AddParam("paramVehicleDescription", "", vehicle.Description);
            
            using (var sr = new StringReader(xmlInput))
            using (XmlReader xr = XmlReader.Create(sr))
            {
                compiledTransform.Transform(xr, args, fsOut);
            }
        }

        internal static void RunTransform(string xmlInput, string xsltFilename, string outFilename, MotorVehicle vehicle)
        {
            // FileMode.Create replaces any existing file, and the stream is closed once the
            // transform ends.
            using (var fsOut = new FileStream(outFilename, FileMode.Create))
                RunTransform(xmlInput, xsltFilename, fsOut, vehicle);
        }

        internal static string RunTransformForString(string xmlInput, string xsltPath, string xsltFilename, string title = "")
        {
            // Null or empty input skips the transform and returns an empty string, unlike the
            // stream overloads.
            if (!string.IsNullOrEmpty(xmlInput))
            {
                var xsltSettings = new XsltSettings(enableDocumentFunction: true, enableScript: false);
                var compiledTransform = new XslCompiledTransform();
                compiledTransform.Load(Path.Combine(xsltPath, xsltFilename), xsltSettings, new XmlUrlResolver());

                var args = new XsltArgumentList();
                args.AddParam("paramTitle", "", title);

                using (var sw = new StringWriter())
                using (var sr = new StringReader(xmlInput))
                using (XmlReader xr = XmlReader.Create(sr))
                {
                    compiledTransform.Transform(xr, args, sw);
                    return sw.ToString();
                }
            }

            return "";
        }

        internal static void RunTransformOnFile(string inFullFilename, string outFullFilename, string xsltFullFilename)
        {
            var xsltSettings = new XsltSettings(enableDocumentFunction: true, enableScript: false);
            var compiledTransform = new XslCompiledTransform();
            compiledTransform.Load(xsltFullFilename, xsltSettings, new XmlUrlResolver());
            // This overload reads and writes the files by path and passes no parameters.
            compiledTransform.Transform(inFullFilename, outFullFilename);
        }

        internal static string HtmlDecodeTransform(string xmlInput, string xsltPath)
        {
            return RunTransformForString(xmlInput, xsltPath, "HtmlDecode.xslt", "");
        }
    }
}
