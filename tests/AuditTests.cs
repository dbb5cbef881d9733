using System;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace FenneLor.Tests
{
    public class AuditTests
    {
        [Fact]
        public async Task LoggedActionsComeBackForTheirDatesUntilDeleted()
        {
            await TestSupport.StartInNewDataFolderAsync();

            AuditLogger.LogAction("Font Setting Changed", "MZ font set");
            // The logger writes in the background.
            DataTable today = AuditRepository.GetAuditLogs(DateTime.Today, DateTime.Today);
            // The query is repeated every 50 ms for up to five seconds, because the background
            // write may not be stored yet; after that, Single reports the miss.
            for (var clock = Stopwatch.StartNew(); today.Rows.Count == 0 && clock.ElapsedMilliseconds < 5000; Thread.Sleep(50))
                today = AuditRepository.GetAuditLogs(DateTime.Today, DateTime.Today);

            Assert.Single(today.Rows);
            Assert.Equal("Font Setting Changed", today.Rows[0]["ActionType"]);
            Assert.Equal("MZ font set", today.Rows[0]["ActionDetails"]);
            // A range ending yesterday must not include today's entry.
            Assert.Empty(AuditRepository.GetAuditLogs(DateTime.Today.AddDays(-9), DateTime.Today.AddDays(-1)).Rows);

            AuditRepository.DeleteAllLogs();
            Assert.Empty(AuditRepository.GetAuditLogs(DateTime.Today, DateTime.Today).Rows);
        }
    }
}
