/*
 * Checks the main form's state just after it is shown and the version lookup when no matching
 * process runs. It also holds Field, the reflection helper the other test classes use to reach
 * MainForm's private controls. Parallel runs are turned off for the whole assembly because the
 * forms and the document variable are shared.
 */
using System.Windows.Forms;
using Norledor;
using Xunit;

// The forms and the Illustrator stand-in's document (an environment variable) are shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Norledor.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Reads a private instance field by name; with a wrong name GetField returns null, and the
        /// call then throws NullReferenceException.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name,
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void LoadedFormIsTitledAndCollectOnlyTogglesTheSaveOptions()
        {
            using (var form = new MainForm())
            {
                form.Show();
                Assert.Equal("画像収集CS5", form.Text);
                var saveOptions = new[] { "pdfCompatibleCheckBox", "embedLinkedFilesCheckBox",
                    "embedICCProfileCheckBox", "compressedCheckBox" };
                var collectOnly = Field<CheckBox>(form, "collectOnlyCheckBox");
                Assert.True(collectOnly.Enabled);
                Assert.True(Field<Button>(form, "executeButton").Enabled);
                // All four save options start enabled.
                Assert.All(saveOptions, name => Assert.True(Field<CheckBox>(form, name).Enabled));

                collectOnly.Checked = true;
                // Ticking collect-only disables every save option, and clearing it enables them
                // again.
                Assert.All(saveOptions, name => Assert.False(Field<CheckBox>(form, name).Enabled));
                collectOnly.Checked = false;
                Assert.All(saveOptions, name => Assert.True(Field<CheckBox>(form, name).Enabled));
            }
        }

        [Fact]
        public void NoIllustratorProcessGivesVersionMinusOne()
        {
            // With no matching process running, the version comes back as -1.
            Assert.Equal(-1, IllustratorController.GetIllustratorVersion());
        }
    }
}
