using System;
using System.Drawing;
using System.Drawing.Printing;
using FenneLor.ChequeSystem;
using FenneLor.Properties;
using Xunit;

namespace FenneLor.Tests
{
    public class ChequeRendererTests
    {
        // At 25.4 dots per inch a millimetre is one pixel. (Mono's libgdiplus places text in
        // pixels whatever the page unit; at this resolution both agree.)
        private const float Dpi = 25.4f;

        public ChequeRendererTests()
        {
            // Settings.Default is shared by every test and these tests change MZ_ keys, so each
            // test starts from the defaults again.
            Settings.Default.Reset();
        }

        /// <summary>Renders a Meezan cheque onto a white A4-landscape page.</summary>
        private static Bitmap Page(ChequeData data)
        {
            ChequeTemplate template = ChequeTemplateRegistry.GetByDisplayName("Meezan Bank Limited.");
            data.BankFont = new Font("Arial", 12f);
            data.SelectedBankName = template.DisplayName;
            data.DateValue = DateTime.Today;
            // 297 by 210 pixels at 25.4 dpi is 297 by 210 mm, an A4 page lying on its side.
            var page = new Bitmap(297, 210);
            page.SetResolution(Dpi, Dpi);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                var bounds = new Rectangle(0, 0, page.Width, page.Height);
                ChequeRenderer.Render(new PrintPageEventArgs(g, bounds, bounds, null), template, data);
            }
            return page;
        }

        /// <summary>
        /// The page is cleared to white, whose brightness is 1, and a pixel counts as ink when its
        /// brightness is below 0.8.
        /// </summary>
        private static bool Inked(Bitmap page, int x, int y) => page.GetPixel(x, y).GetBrightness() < 0.8f;

        /// <summary>Renders a Meezan cheque onto a white A4-landscape page; the box holding the ink, in mm.</summary>
        private static Rectangle Ink(string payee, string words, string figures, bool openAmount = false)
        {
            using (Bitmap page = Page(new ChequeData { PayeeText = payee, AmountWordsText = words, AmountFiguresText = figures, OpenAmount = openAmount }))
            {
                int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
                for (int y = 0; y < page.Height; y++)
                    for (int x = 0; x < page.Width; x++)
                        if (Inked(page, x, y))
                        {
                            left = Math.Min(left, x); top = Math.Min(top, y);
                            right = Math.Max(right, x); bottom = Math.Max(bottom, y);
                        }
                // Adding one to right and bottom makes the box include the last inked column and
                // row; a page with no ink gives Rectangle.Empty.
                return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
            }
        }

        // Above the ink is the font's leading, which varies with the machine's fonts and libgdiplus.
        private static void AssertStartsAt(Rectangle ink, float x, float y)
        {
            Assert.False(ink.IsEmpty);
            // The ink may start up to 2 mm right of and 4 mm below the expected position, but
            // never before it.
            Assert.InRange(ink.Left - x, 0f, 2f);
            Assert.InRange(ink.Top - y, 0f, 4f);
        }

        [Fact]
        public void PayeeAndAmountLandOnThePage()
        {
            // Meezan is not migrated and has legacy positions, which therefore apply.
            ChequeTemplate template = ChequeTemplateRegistry.GetByDisplayName("Meezan Bank Limited.");
            AssertStartsAt(Ink("Ali Traders", "", ""), template.LegacyPayee.Value.X, template.LegacyPayee.Value.Y);
            AssertStartsAt(Ink("", "One Thousand Only", "1,000/-"), template.LegacyWords.Value.X, template.LegacyWords.Value.Y);
        }

        [Fact]
        public void MigratedBankUsesTrayOriginAndCurrentPositions()
        {
            ChequeTemplate template = ChequeTemplateRegistry.GetByDisplayName("Meezan Bank Limited.");
            Settings.Default["MZ_UseMigrated"] = true;
            Settings.Default["MZ_TrayX"] = 30;
            Settings.Default["MZ_TrayY"] = 10;

            // The current payee position is offset by the tray origin, so a payee at (x, y) should
            // start at (30 + x, 10 + y) mm.
            AssertStartsAt(Ink("Ali Traders", "", ""), 30 + (int)template.Payee.X, 10 + (int)template.Payee.Y);
        }

        [Fact]
        public void SavedBankOffsetMovesTheField()
        {
            Rectangle before = Ink("Ali Traders", "", "");
            Settings.Default["MZ_PayeeX"] = 20;
            Settings.Default["MZ_PayeeY"] = 5;
            Rectangle after = Ink("Ali Traders", "", "");

            // At one pixel per millimetre, offsets of 20 and 5 mm move the ink by exactly 20 and 5
            // pixels.
            Assert.Equal(new Point(before.X + 20, before.Y + 5), after.Location);
        }

        // A mark drawn after the rotated A/C payee lands where it lands on its own.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MarkAfterARotatedACPayeeKeepsItsPlace(bool cashWithdrawal)
        {
            Settings.Default["MZ_ACPayee_Rotate"] = true;
            using (Bitmap alone = Page(new ChequeData { DrawCashCross = !cashWithdrawal, DrawCashWithdrawal = cashWithdrawal }),
                          withACPayee = Page(new ChequeData { DrawACPayee = true, DrawCashCross = !cashWithdrawal, DrawCashWithdrawal = cashWithdrawal }))
            {
                int marked = 0, missing = 0;
                for (int y = 0; y < alone.Height; y++)
                    for (int x = 0; x < alone.Width; x++)
                        if (Inked(alone, x, y))
                        {
                            marked++;
                            if (!Inked(withACPayee, x, y)) missing++;
                        }
                Assert.True(marked > 0);
                // Every pixel the mark inks on its own must stay inked once the A/C payee is
                // added; extra ink from the A/C payee is allowed.
                Assert.Equal(0, missing);
            }
        }

        [Fact]
        public void OpenAmountLeavesTheAmountOut()
        {
            Assert.True(Ink("", "One Thousand Only", "1,000/-", openAmount: true).IsEmpty);
        }
    }
}
