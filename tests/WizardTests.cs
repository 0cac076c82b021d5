/*
 * Drives two wizard pages directly and records what they report: the licence page raises
 * btnNextEnabledChanged, and the CAD panel raises ListChanged and writes the checked applications
 * into SetupOptions.CadApplications and installCad.
 */
using iQuoteSetup.Models;
using iQuoteSetup.UserControls;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace iQuoteSetup.Tests
{
    /// <summary>
    /// The wizard pages that decide whether Next may be pressed.
    /// </summary>
    public class WizardTests
    {
        public WizardTests() => TestEnvironment.Prepare();

        [Fact]
        public void AcceptingTheLicenceEnablesNext()
        {
            SetupOptions.AcceptedEULA = false;
            using (EULA page = new EULA())
            {
                var states = new List<bool>();
                // The event's Abilita carries whether Next may be pressed.
                page.btnNextEnabledChanged += (sender, e) => states.Add(((ProgressEventArgs)e).Abilita);

                page.Initialize();
                page.Controls.OfType<CheckBox>().Single().Checked = true;
                page.Controls.OfType<CheckBox>().Single().Checked = false;

                // Initialize reports false because the licence starts unaccepted; then each
                // checkbox change reports its new state, in order.
                Assert.Equal(new[] { false, true, false }, states);
                // Unchecking withdraws the acceptance in SetupOptions too.
                Assert.False(SetupOptions.AcceptedEULA);
            }
        }

        [Fact]
        public void CadPanelFillsTheChosenApplications()
        {
            SetupOptions.CadApplications = new List<CadApp>();
            using (ImpostazioniCad panel = new ImpostazioniCad())
            {
                var raised = new List<bool>();
                panel.ListChanged += (sender, anyChecked) => raised.Add(anyChecked);
                CheckedListBox list = panel.Controls.OfType<CheckedListBox>().Single();
                // The list is filled from the seeded CAD installations when the panel is built.
                Assert.Contains(list.Items.Cast<CadApp>(), a => a.Descrizione == "AutoCAD 2024 - English");

                panel.SelectAll(true);
                Assert.Equal(list.Items.Count, SetupOptions.CadApplications.Count);
                panel.SelectAll(false);
                Assert.Empty(SetupOptions.CadApplications);
                Assert.False(SetupOptions.installCad);

                // Checking one item leaves exactly that item chosen, sets installCad and raises
                // ListChanged with true.
                list.SetItemChecked(0, true);
                Assert.Equal(new[] { list.Items[0] }, SetupOptions.CadApplications);
                Assert.True(SetupOptions.installCad);
                Assert.True(raised.Last());
            }

            // Made again, the panel keeps the choice.
            using (ImpostazioniCad panel = new ImpostazioniCad())
                Assert.Single(panel.Controls.OfType<CheckedListBox>().Single().CheckedItems);
        }
    }
}
