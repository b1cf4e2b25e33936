/*
 * Tests two application commands against the shared Session. The constructor calls
 * Session.NewProject, and xUnit builds a new instance for each test, so every test starts from a
 * new project. The first test drives PositionApplyCommand on Session.Model: CanExecute follows the
 * model's name, and Execute stores the model as a position under that name. The second test makes
 * the language change command by name, checks the cultures, its Executed event and the stored
 * setting, and restores the thread's cultures afterwards.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using MITALOR.Contracts;
using MITALOR.Windows.Commands;
using SellaVia.Measurement;
using SellaVia.WPF.Controlls;
using Xunit;

namespace MITALOR.Tests
{
    public class CommandTests
    {
        public CommandTests()
        {
            Session.NewProject();
        }

        // CommandProvider's other commands need the running application (WPF's native part), so
        // the tests make the commands as CommandProvider does.
        [Fact]
        public void ApplyAddsANewPositionAndReplacesAnExistingOneSilently()
        {
            var apply = new PositionApplyCommand();
            int raised = 0;
            apply.CanExecuteChanged += (s, e) => raised++;
            Session.Model.Name = "";
            // Emptying the name must raise CanExecuteChanged at least once, and an empty name
            // cannot be applied.
            Assert.True(raised > 0);
            Assert.False(apply.CanExecute(Session.Model));
            Session.Model.Name = "A";
            Assert.True(apply.CanExecute(Session.Model));

            // the selection that follows Apply starts no calculation while the controller is off
            Session.ViewController.Enabled = false;
            apply.Execute(Session.Model);
            Assert.Single(Session.Elements.Root.RootComponent.List);

            Session.Model.Loads.Nd[Pointload.kN] = 33;
            // With silence on, applying again under the existing name "A" replaces the stored
            // position: the list keeps one entry, now holding 33 kN.
            apply.SetSilence(true);
            apply.Execute(Session.Model);

            IPosition stored = Assert.IsAssignableFrom<IPosition>(Assert.Single(Session.Elements.Root.RootComponent.List));
            Assert.Equal("A", stored.Name);
            Assert.Equal(33, stored.Loads.Nd[Pointload.kN]);

            // under a new name the position is added; the one it came from stays as it was
            Session.Model.Name = "B";
            Session.Model.Loads.Nd[Pointload.kN] = 44;
            apply.Execute(Session.Model);
            Assert.Equal(new[] { "A", "B" }, Session.Elements.Root.RootComponent.List.Select(e => e.Text));
            // Position A still holds 33 after the model was set to 44, so the stored position is
            // not Session.Model itself.
            Assert.Equal(33, ((IPosition)Session.Elements.Root.RootComponent.List[0]).Loads.Nd[Pointload.kN]);
        }

        [Fact]
        public void LanguageChangeSetsTheCulturesAndStoresIt()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            // The command is looked up by name in the assembly of PositionApplyCommand, and the
            // true argument lets Activator use a non-public constructor.
            var command = (ILanguageChangeCommand)Activator.CreateInstance(typeof(PositionApplyCommand).Assembly.GetType("MITALOR.Windows.Commands.LanguageChangeCommand"), true);
            CultureInfo oldCulture = null;
            command.Executed += (s, n, o) => oldCulture = o;
            try
            {
                command.Execute(new CultureInfo("fr-FR"));

                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal(culture, oldCulture);
                Assert.Equal("fr-FR", SellaVia.Setting.GetValue("Culture", "CurrentCulture", ""));
                // A culture equal to the current one cannot be executed again.
                Assert.False(command.CanExecute(new CultureInfo("fr-FR")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }
    }
}
