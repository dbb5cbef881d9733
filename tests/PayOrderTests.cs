using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FenneLor.PayOrders;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace FenneLor.Tests
{
    public class PayOrderTests
    {
        private static IEnumerable<string> Strings(CObject item) =>
            item is CString text ? new[] { text.Value }
            : item is COperator op ? op.Operands.SelectMany(Strings)
            : item is CSequence sequence ? sequence.SelectMany(Strings)
            : Enumerable.Empty<string>();

        [Fact]
        public async Task ProfileIsSavedReadUpdatedPrintedAndDeleted()
        {
            await TestSupport.StartInNewDataFolderAsync();
            var profile = new PayOrderProfile { ProfileName = "Rent", BeneficiaryName = "Ali Traders", AmountInFigures = "50000" };

            int id = PayOrderProfileRepository.Save(profile);
            Assert.True(id > 0);
            profile.Id = id;
            Assert.Equal("Ali Traders", PayOrderProfileRepository.GetById(id).BeneficiaryName);

            profile.BeneficiaryName = "Bilal Traders";
            Assert.True(PayOrderProfileRepository.Update(profile));
            PayOrderProfile read = PayOrderProfileRepository.GetAll().Single();
            Assert.Equal("Bilal Traders", read.BeneficiaryName);

            string pdf = Path.GetFullPath("remittance.pdf");
            MeezanRemittanceDocument.Generate(read, pdf);
            using (PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(1, document.PageCount);
                Assert.Contains("Bilal Traders", Strings(ContentReader.ReadContent(document.Pages[0])));
            }

            Assert.True(PayOrderProfileRepository.Delete(id));
            Assert.Null(PayOrderProfileRepository.GetById(id));
        }
    }
}
