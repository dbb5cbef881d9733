/*
 * Runs a pay order profile through its whole life: it is saved, read back by id and from the full
 * list, updated, printed as a one-page remittance PDF whose drawn text is read back through
 * PdfReportTests.PageTexts, and deleted. A second test saves a profile whose row has already been
 * deleted and expects 0 instead of an id.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FenneLor.PayOrders;
using Xunit;

namespace FenneLor.Tests
{
    public class PayOrderTests
    {
        [Fact]
        public async Task ProfileIsSavedReadUpdatedPrintedAndDeleted()
        {
            await TestSupport.StartInNewDataFolderAsync();
            var profile = new PayOrderProfile { ProfileName = "Rent", BeneficiaryName = "Ali Traders", AmountInFigures = "50000" };

            int id = PayOrderProfileRepository.Save(profile);
            Assert.True(id > 0);
            // The returned id is copied onto the profile so that Update and Delete act on this
            // row.
            profile.Id = id;
            Assert.Equal("Ali Traders", PayOrderProfileRepository.GetById(id).BeneficiaryName);

            profile.BeneficiaryName = "Bilal Traders";
            Assert.True(PayOrderProfileRepository.Update(profile));
            PayOrderProfile read = PayOrderProfileRepository.GetAll().Single();
            Assert.Equal("Bilal Traders", read.BeneficiaryName);

            string pdf = Path.GetFullPath("remittance.pdf");
            MeezanRemittanceDocument.Generate(read, pdf);
            List<string> pages = PdfReportTests.PageTexts(pdf);
            Assert.Single(pages);
            // A page's text is its drawn strings joined by newlines with a newline at each end, so
            // "\nBilal Traders\n" matches only a whole string.
            Assert.Contains("\nBilal Traders\n", pages[0]);

            Assert.True(PayOrderProfileRepository.Delete(id));
            Assert.Null(PayOrderProfileRepository.GetById(id));
        }

        [Fact]
        public async Task SavingAProfileWhoseRowIsGone_GivesNoId()
        {
            await TestSupport.StartInNewDataFolderAsync();
            var profile = new PayOrderProfile { ProfileName = "Rent" };
            profile.Id = PayOrderProfileRepository.Save(profile);
            Assert.True(PayOrderProfileRepository.Delete(profile.Id));

            // The profile still carries the deleted row's id, so saving it finds no row and must
            // return 0.
            Assert.Equal(0, PayOrderProfileRepository.Save(profile));
        }
    }
}
