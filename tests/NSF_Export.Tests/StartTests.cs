/*
 * Checks a first start: with the registry key removed, showing the main form on the shared UI
 * thread must store the expected Data1 value and give the message list six columns.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace NSF_Export.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartStoresDemoValueAndSetsUpMessageList()
        {
            // The false argument means no error is raised when the key is already absent.
            Registry.CurrentUser.DeleteSubKeyTree(@"BelvoTo\CNE", false);
            Ui.Run(() =>
            {
                var form = new mainForm();
                form.Show();
                Application.DoEvents();
                using (var key = Registry.CurrentUser.OpenSubKey(@"BelvoTo\CNE"))
                    Assert.Equal("ZGVtbw", key.GetValue("Data1"));
                var columns = form.listView1.Columns.Cast<ColumnHeader>().Select(c => c.Text);
                Assert.Equal(new[] { "", "", "To", "From", "Subject", "Date/Time" }, columns);
            });
        }
    }
}
