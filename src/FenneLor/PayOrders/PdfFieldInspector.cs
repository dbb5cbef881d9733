/*
 * Opens a PDF read-only and returns a text report of its AcroForm fields, one line per field with
 * its index, name, runtime type name and, for text fields only, its current text. Problems are
 * written into the returned string rather than thrown.
 */
using System;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.AcroForms;

namespace FenneLor.PayOrders
{
    public static class PdfFieldInspector
    {
        public static string ListFields(string pdfPath)
        {
            var sb = new StringBuilder();
            try
            {
                var doc = PdfReader.Open(pdfPath, PdfDocumentOpenMode.ReadOnly);
                // A PDF without an AcroForm yields a one-line report instead of a field list.
                if (doc.AcroForm == null)
                {
                    sb.AppendLine("NO ACROFORM FOUND - This PDF has no form fields!");
                    return sb.ToString();
                }

                PdfAcroField.PdfAcroFieldCollection fields = doc.AcroForm.Fields;
                sb.AppendLine($"Found {fields.Count} form fields:");
                sb.AppendLine("-------------------------------------------");

                for (int i = 0; i < fields.Count; i++)
                {
                    var field = fields[i];
                    string name = field.Name ?? "(no name)";
                    string type = field.GetType().Name;
                    string value = "";

                    // Other field kinds, such as check boxes, are listed with an empty Value.
                    if (field is PdfTextField tf)
                        value = tf.Text ?? "";

                    sb.AppendLine($"[{i}] Name=\"{name}\"  Type={type}  Value=\"{value}\"");
                }

                doc.Close();
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing or unreadable file, adds its message after
                // whatever lines were already written.
                sb.AppendLine("ERROR: " + ex.Message);
            }
            return sb.ToString();
        }
    }
}
