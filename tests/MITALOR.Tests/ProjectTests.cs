/*
 * Tests the project kept by Session: the defaults of a new project, a save and reopen round trip,
 * the conversion of legacy couplers on open, and switching the selected position. Each test starts
 * from Session.NewProject with the view controller disabled. SaveAndOpen writes the project to a
 * temporary file, clears the elements and the controller, loads the file and returns
 * Session.Model, so every value asserted after it comes from the file.
 */
using System.ComponentModel;
using System.IO;
using MITALOR.Contracts;
using MITALOR.Services;
using SellaVia.Data;
using SellaVia.Measurement;
using Xunit;

namespace MITALOR.Tests
{
    public class ProjectTests
    {
        public ProjectTests()
        {
            Session.NewProject();
            // a selection in the tree starts no calculation while the controller is off (the
            // calculation needs the running application)
            ViewController.Enabled = false;
        }

        /// <summary>
        /// Shortcuts to the parts of Session that the tests use.
        /// </summary>
        private static IViewController ViewController => Session.ViewController;

        private static IDataElementService Elements => Session.Elements;

        private static IPosition Model => Session.Model;

        /// <summary>
        /// Saves the project and opens it again as MainWindowViewModel.LoadFile does.
        /// </summary>
        private static IPosition SaveAndOpen()
        {
            string file = Path.GetTempFileName();
            Elements.Root.Save(file);
            Elements.Root.Clear();
            // Both are cleared so nothing of the project in memory can carry over into what Load
            // reads.
            ViewController.Clear();

            ViewController.Enabled = false;
            ViewController.Model = null;
            Elements.Root.Load(file);
            IPosition opened = Model;
            // The temporary file is deleted only after Load has read it.
            File.Delete(file);
            return opened;
        }

        [Fact]
        public void NewProjectHasOnePositionWithTheDefaults()
        {
            // The 99 is set before clearing, so the asserts show that Clear puts the defaults back
            // into Model (Nd 10 kN) instead of keeping the edit.
            Model.Loads.Nd[Pointload.kN] = 99;
            Elements.Root.Clear();
            ViewController.Clear();

            Assert.Equal("1", Model.Name);
            Assert.Equal(10, Model.Loads.Nd[Pointload.kN]);
            Assert.Equal(3, Model.Loads.Vx[Pointload.kN]);
            Assert.Equal("C30/37", Model.PrecastEL1.Concrete);
            Assert.True(Model.PrecastEL2.IsCracked);
            Assert.Equal(EAnchorType.MITALOR3_T_100, Assert.IsAssignableFrom<IPrecastCoupler>(Model.Fastener1).AnchorType);
            Assert.Equal("M16", Model.Fastener1.Thread);
            IGarsarixAnchor anchor = Assert.IsAssignableFrom<IGarsarixAnchor>(Model.Fastener2);
            Assert.Equal(EAnchorType.BOLT_1988_FV, anchor.AnchorType);
            Assert.Equal(140, anchor.Length[Linear.mm]);
            Assert.Equal(1, Model.Common.Count);
            Assert.Equal(0, Elements.Root.RootComponent.List.Count);
            Assert.False(Elements.Root.Changed);
        }

        [Fact]
        public void SavedProjectOpensWithTheSameValues()
        {
            IPosition position = Model;
            position.Loads.Nd[Pointload.kN] = 25.5;
            position.Loads.Vz[Pointload.kN] = 4;
            position.PrecastEL1.Concrete = "C40/50";
            position.PrecastEL2.Cnom[Linear.mm] = 35;
            position.Fastener1.AnchorType = EAnchorType.MITALOR3_L_100;
            ((IGarsarixAnchor)position.Fastener2).Hef = 100;
            // The remark holds <, & and quotes, so the round trip also checks that these
            // characters are stored and read back unchanged.
            position.Common.Remark = "wall <A> & \"B\"";
            Elements.Root.Project.BP[0] = "Hall 3";
            Elements.Root.Project.PrNr = "P-17";
            Elements.Add((StructureElement)position);
            Assert.True(Elements.Root.Changed);

            IPosition opened = SaveAndOpen();

            Assert.True(opened.Equals(position));
            Assert.Equal(25.5, opened.Loads.Nd[Pointload.kN]);
            Assert.Equal(EAnchorType.MITALOR3_L_100, opened.Fastener1.AnchorType);
            Assert.Equal(100, ((IGarsarixAnchor)opened.Fastener2).Hef);
            Assert.Equal("wall <A> & \"B\"", opened.Common.Remark);
            Assert.Equal("Hall 3", Elements.Root.Project.get_BP(0));
            Assert.Equal("P-17", Elements.Root.Project.PrNr);
            // After saving and opening, the project counts as unchanged.
            Assert.False(Elements.Root.Changed);

            // the position read from the file forwards the changes of the fasteners it read
            var stored = (IPosition)Elements.Root.RootComponent.List[0];
            string changed = null;
            // Changes inside a fastener reach the position's PropertyChanged with the fastener's
            // property as a prefix, here "Fastener1.Thread".
            stored.PropertyChanged += (s, e) => changed = e.PropertyName;
            stored.Fastener1.Thread = "M20";
            Assert.Equal("Fastener1.Thread", changed);
        }

        [Fact]
        public void LegacyCouplerIsConvertedAndMarkedOnOpen()
        {
            Model.Fastener1.AnchorType = EAnchorType.MITALOR2_L_150;
            Model.Fastener1.Thread = "M20";
            Model.Fastener2 = ApplicationServices.getService<IFactoryService>().createPrecastCoupler(EAnchorType.MITALOR2_U_150);
            Model.Fastener2.AnchorType = EAnchorType.MITALOR2_U_150;
            Elements.Add((StructureElement)Model);

            // Both fasteners use MITALOR2 types. Opening converts them to MITALOR3 types, sets
            // Fastener1 to M16, and records each old type and thread in the remark after a "(*)"
            // mark.
            IPosition opened = SaveAndOpen();

            Assert.Equal(EAnchorType.MITALOR3_L_100, opened.Fastener1.AnchorType);
            Assert.Equal("M16", opened.Fastener1.Thread);
            Assert.Equal(EAnchorType.MITALOR3_T_100, opened.Fastener2.AnchorType);
            // MainWindowViewModel.LoadFile asks to replace the file when the remark holds "(*)MITALOR2"
            Assert.Equal("(*)MITALOR2_L_150, M20(*)MITALOR2_U_150, M20", opened.Common.Remark);
        }

        [Fact]
        public void SelectingAnotherPositionWritesBackTheEditsAndAVetoKeepsTheSelection()
        {
            Elements.Add((StructureElement)Model);
            IPosition second = Model.Clone();
            second.Name = "2";
            Elements.Add((StructureElement)second);
            // When the first position is selected, the 42 kN set on Model is written back to the
            // second position, the one added last. The first position keeps its 10 kN, and its
            // name "1" is loaded into Model.
            Model.Loads.Nd[Pointload.kN] = 42;

            StructureCollection positions = Elements.Root.RootComponent.List;
            Assert.True(Elements.Root.SelectElement(positions[0]));

            Assert.Equal("1", Model.Name);
            Assert.Equal(42, ((IPosition)positions[1]).Loads.Nd[Pointload.kN]);
            Assert.Equal(10, ((IPosition)positions[0]).Loads.Nd[Pointload.kN]);

            // With a controller model that is not a position, SelectElement returns false and the
            // selection stays on the first position.
            ViewController.Model = new OtherModel();
            Assert.False(Elements.Root.SelectElement(positions[1]));
            Assert.Same(positions[0], Elements.Root.SelectedElement);
        }

        /// <summary>
        /// A model that is not an IPosition; it only declares the PropertyChanged event and never
        /// raises it.
        /// </summary>
        private class OtherModel : SellaVia.Common.IModel
        {
            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
