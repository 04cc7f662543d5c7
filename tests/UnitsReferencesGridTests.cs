/*
 * Exercises units, element names, references, dragging, Clear and grids by playing commands
 * against the shared phone prepared by Phone.Reset. The helpers locate what the board draws.
 * GridCell finds a grid cell's control by row and column. DragOnto turns the distance between two
 * controls' centres into a drag command. TopWith finds a top-level element by its content.
 * Geometry builds a geometry operation whose arguments may carry units, captures the screen, and
 * deletes the operation again. Paid paths are first checked for the purchase prompt under the
 * trial licence before LicenseInformation is switched off trial.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Blackboard_Calculator_WP7;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.TextResources;
using Microsoft.Phone.Marketplace;
using Xunit;
using static Blackboard_Calculator.Tests.Phone;

namespace Blackboard_Calculator.Tests
{
    // Units, naming, references, drag and drop, clear, grids.
    public class UnitsReferencesGridTests
    {
        /// <summary>
        /// Reset runs before each fact, so every fact starts from an empty board with a trial
        /// licence.
        /// </summary>
        public UnitsReferencesGridTests() { Reset(); }

        // The name of a grid's cell as drawn (row and column 0 hold the names; the last ones are the input row and column)
        static string GridCell(Element grid, int row, int column) =>
            Host.Walk(Controller.BoardElementsMapping[grid.Id]).OfType<Border>().First(b => Grid.GetRow(b) == row && Grid.GetColumn(b) == column && b.Name != "").Name;

        static string DragOnto(string dragged, string target)
        {
            // Laying out first makes CenterOf read the positions of the current layout.
            Host.LayoutAll();
            // The drag command takes a relative offset. For example, a control centred at (60, 70)
            // dropped on one at (60, 330) becomes "drag id 0 260".
            Point from = Host.CenterOf(Controller.BoardElementsMapping[dragged]), to = Host.CenterOf(Controller.BoardElementsMapping[target]);
            return Play("drag " + dragged + " " + (to.X - from.X) + " " + (to.Y - from.Y));
        }

        /// <summary>
        /// Only top-level elements count here. A sum such as 12 + 7 is found by its result "19",
        /// while its arguments have a parent.
        /// </summary>
        static Element TopWith(string content) => Controller.Board.Elements.Values.First(e => e.ParentElementId == null && e.Content == content);

        [Fact]
        public void UnitKeyOpensTheAllowedGroupConvertsRemovesAndGatesPaidUnits()
        {
            // An element without a unit is offered every group, Time among them.
            Play("tap board 40 60", "press 1", "press Unit");
            Element one = Controller.Board.SelectedElements.Single();
            Assert.Contains("\"Time\"", Screen());
            Choose("Length");
            Choose("km");
            Assert.Contains("\" km\"", Screen());

            // Once the element holds a length, the Unit key lists only length units, so mm appears
            // and Time does not.
            Play("press Unit");
            string screen = Screen();
            Assert.Contains("\"mm\"", screen);
            Assert.DoesNotContain("\"Time\"", screen);
            // Converting keeps the quantity. 1 km becomes content 1000 in m.
            Choose("m");
            Assert.Equal("1000", one.Content);
            Assert.Contains("\" m\"", Screen());

            // The first scroller entry removes the unit.
            Play("press Unit", "select ScrollerItemsListBox 0");
            Assert.Null(one.Unit);
            Play("press Unit");
            // Time units are paid. Under the trial licence, picking s only shows the declined
            // purchase prompt, and no unit is set.
            Choose("Time");
            Play("answer cancel");
            Assert.Contains(Paid, Choose("s"));
            Assert.Null(one.Unit);
        }

        [Fact]
        public void ResultsCarryUnitsConvertWithinAGroupAndUnfitMixesAreUnsupported()
        {
            Play("tap board 40 60", "press 2", "press Unit");
            Choose("Length"); Choose("m");
            Play("press ×", "press 3", "press Unit");
            Choose("Length"); Choose("m");
            // Multiplying 2 m by 3 m gives the result in m², 6 m².
            Assert.Contains("\"= 6 m²\"", Screen());

            // Tapping an empty spot ends the current input before a new element starts lower down.
            Play("tap board 300 700", "tap board 40 300", "press 2", "press Unit");
            Choose("Length"); Choose("km");
            Play("press +", "press 5", "press 0", "press 0", "press Unit");
            Choose("Length"); Choose("m");
            // 2 km + 500 m is 2500 m, so the result takes the smaller unit of the group.
            Assert.Contains("\"= 2500 m\"", Screen());

            LicenseInformation.SetIsTrialForTests(false);
            Play("tap board 300 700", "tap board 40 500", "press 4", "press Unit");
            Choose("Length"); Choose("m");
            Play("press +", "press 6", "press Unit");
            Choose("Weight"); Choose("kg");
            // A length plus a weight has no common unit, so the result shows an unsupported error.
            Assert.Contains("\"= Error unsup\"", Screen());
            // With both mixed arguments picked, the Unit key offers no unit entries.
            Play("tap board 300 700", "doubletap " + Id("4"), "tap " + Id("6"), "press Unit");
            Assert.DoesNotContain(ScrollerItems(), i => i.Type == ScrollerItemTypes.Unit);
        }

        // A Geometry operation on new arguments ("4", "2 m", "300 cm²"): what the screen shows of it, before it is deleted again
        static string Geometry(string subgroup, string operation, params string[] arguments)
        {
            // Each call works at the same spot, which is empty again because the previous call
            // deleted its operation.
            Play("tap board 40 60", "press f(x)");
            Choose(AppResources.Geometry); Choose(subgroup); Choose(operation);
            // The new operation's first argument is selected, so its parent is the operation
            // itself.
            Element element = Controller.Board.FindElement(Controller.Board.SelectedElements.Single().ParentElementId);
            for (int i = 0; i < arguments.Length; i++)
            {
                string[] parts = arguments[i].Split(' ');
                // An argument is tapped only when not already selected. Tapping the selected first
                // argument again is avoided.
                if (!Controller.Board.FindElement(element.Elements[i]).IsSelected) Play("tap " + element.Elements[i]);
                // Each character is pressed in turn, so "300" presses 3, 0 and 0.
                foreach (char digit in parts[0]) Play("press " + digit);
                if (parts.Length == 1) continue;
                Play("press Unit");
                // If the scroller still lists the groups, a unit ending in ² picks Area and any
                // other picks Length. Otherwise the unit list is already open. For example, "300
                // cm²" chooses Area and then cm².
                if (ScrollerItems().Any(item => item.Name == AppResources.Length)) Choose(parts[1].EndsWith("²") ? AppResources.Area : AppResources.Length);
                Choose(parts[1]);
            }
            // Deselecting lets the result draw before the screen is captured.
            string screen = Play("tap board 300 700", "screen");
            // Holding back on the selected operation deletes it, leaving the spot free for the
            // next call.
            Play("tap " + element.Id, "hold ButtonBack");
            return screen;
        }

        [Fact]
        public void OperationsAndConversionsTakeTheUnitsTheirArgumentsAskAndTheBestFittingResultUnit()
        {
            LicenseInformation.SetIsTrialForTests(false);
            Assert.Contains("\"= 24 m³\"", Geometry(AppResources.Volume, "RegularPrismVolume", "4", "2 m", "3 m"));
            Assert.Contains("\"= 49.94 m²\"", Geometry(AppResources.SurfaceArea, "RegularPrismSurfaceArea", "4", "2 m", "3 m"));
            // 300 cm² is 0.03 m², times 1 m gives 0.03 m³ for the prism. The pyramid takes a third
            // of that, rounded to 0.01 m³.
            Assert.Contains("\"= 0.01 m³\"", Geometry(AppResources.Volume, "PyramidVolume", "300 cm²", "1 m"));
            Assert.Contains("\"= 0.03 m³\"", Geometry(AppResources.Volume, "IrregularPrismVolume", "300 cm²", "1 m"));

            Play("tap board 40 60", "press 5", "press Unit");
            Choose("Length"); Choose("m");
            Play("press ÷", "press 2", "press Unit");
            Choose("Time"); Choose("s");
            // Dividing metres by seconds gives the compound unit m/s: 5 ÷ 2 = 2.5.
            Assert.Contains("\"= 2.5 m/s\"", Screen());

            Play("tap board 300 700", "tap board 40 300", "press 1", "press Unit");
            Choose(AppResources.Area); Choose("mi²");
            Play("press Unit");
            Choose("m²");
            // Converting 1 mi² to m² is 1609.344², that is 2589988.110336, kept unrounded in the
            // content.
            Assert.Equal("2589988.110336", Controller.Board.SelectedElements.Single().Content);

            Play("tap board 300 700", "tap board 40 500", "press 1", "press Unit");
            Choose(AppResources.Weight); Choose("dag");
            // The unit shown as dag is stored with the id Dekagram.
            Assert.Equal("Dekagram", Controller.Board.SelectedElements.Single().Unit.Id);
        }

        [Fact]
        public void AbcKeyNamesTheSelectedElementAndTwoEntersActAsEnter()
        {
            // The name is drawn above the content, so "ab" appears before "12" in the screen
            // output.
            Play("tap board 40 60", "press 1", "press 2", "press ABC", "type ab");
            string screen = Screen();
            Assert.True(screen.IndexOf("\"ab\"") >= 0 && screen.IndexOf("\"ab\"") < screen.IndexOf("\"12\""));
            // Back removes the b. A single Enter inside the name adds a line break, so the name
            // becomes a, a new line, then c.
            Play("key Back", "key Enter", "type c");
            Assert.Equal("a" + System.Environment.NewLine + "c", Element("12").Name);
            // Two Enters in a row act like ButtonEnter and turn the element into a grid. The named
            // element keeps its name as the grid's first entry.
            Play("key Enter", "key Enter");
            Assert.True(Top.IsGrid);
            Assert.Equal("a" + System.Environment.NewLine + "c", Controller.Board.FindElement(Top.Elements[0]).Name);
        }

        [Fact]
        public void RefOpensTheHistoryAndATapMakesAReferenceThatFollowsItsTarget()
        {
            // A new spot is selected after 5 is entered, and Ref opens the history panel for it.
            Play("tap board 40 60", "press 5", "tap board 300 700", "tap board 40 300", "press Ref");
            Assert.Contains("ListBoxHistoryItems", Screen());
            string target = Id("5");
            Element reference = Controller.Board.SelectedElements.Single();
            // While Ref is pending, tapping a board element makes the selected one a reference to
            // it and closes the panel. The reference is marked with $.
            Play("tap " + target);
            Assert.True(reference.IsReference);
            string screen = Screen();
            Assert.Contains("\"$\"", screen);
            Assert.DoesNotContain("ListBoxHistoryItems", screen);
            // Editing the target updates the reference, so both read 56.
            Play("tap " + target, "press 6");
            Assert.Equal("56", reference.Content);
            // The capture taken before the edit already drew 5 twice, once for the target and once
            // for the reference.
            Assert.Equal(2, screen.Split('\n').Count(l => l.EndsWith("TextBlock \"5\"")));
            Assert.Equal(2, Screen().Split('\n').Count(l => l.EndsWith("TextBlock \"56\"")));
        }

        [Fact]
        public void ReferencesFollowThroughOtherReferencesAndRefuseCycles()
        {
            // a holds 5 and b is a new empty element. Then b refers to a, and c refers to b.
            Play("tap board 40 60", "press 5", "tap board 300 700", "tap board 40 200");
            string a = Id("5");
            Element b = Controller.Board.SelectedElements.Single();
            Play("press Ref", "tap " + a, "tap board 300 700", "tap board 40 400");
            Element c = Controller.Board.SelectedElements.Single();
            Play("press Ref", "tap " + b.Id, "tap board 300 700", "tap " + a, "press 7");
            // Editing a to 57 reaches c through b.
            Assert.Equal("57", c.Content);

            // With a selected, a reference to c would lead back to a through b, so it is refused.
            Play("press Ref", "tap " + c.Id);
            // A reference from a to itself is refused as well, so a keeps its own content.
            Play("press Ref", "tap " + a);
            Element element = Controller.Board.FindElement(a);
            Assert.False(element.IsReference);
            Assert.Equal("57", element.Content);
        }

        [Fact]
        public void DraggingMovesTakesArgumentsOutDropsIntoElementsAndCellsAndPansTheBoard()
        {
            // A one-cell grid holding 5 is placed at x 250, and tapping an empty spot ends its
            // input.
            Play("tap board 250 60", "press 5", "press ButtonEnter", "tap board 300 700");
            Element grid = Top;
            Play("tap board 40 60", "press 1", "press 2", "press +", "press 7");
            Element sum = TopWith("19");
            // Dragging 7 down by 150 takes it out of the sum, which becomes 12. The 7 lands as a
            // top-level element at y 60 + 150 = 210.
            Play("drag " + Id("7") + " 0 150");
            Element seven = TopWith("7");
            Assert.Equal("12", sum.Content);
            Assert.Equal(210, seven.Offset.Y);
            // Dragging a top-level element only moves it, from (40, 60) to (40, 80).
            Play("drag " + sum.Id + " 0 20");
            Assert.Equal(new Point(40, 80), sum.Offset);

            Play("tap board 300 700", "tap board 40 400", "press 3", "press +", "press 8", "tap board 300 700");
            Element eleven = TopWith("11");
            // Dropping 7 onto the sum 3 + 8 makes it a third argument, giving 18.
            DragOnto(seven.Id, eleven.Id);
            Assert.Equal(eleven.Id, seven.ParentElementId);
            Assert.Equal("18", eleven.Content);
            // The grid's first row holds one cell, and that cell is the drop target.
            string cell = Controller.Board.FindElement(grid.Elements[0]).Elements[0];
            // Dropping the sum onto the cell gives the cell the value 18, and the grid's result
            // shows 18.
            DragOnto(eleven.Id, cell);
            Assert.Equal("18", Controller.Board.FindElement(cell).Content);
            Assert.Contains("\"= 18\"", Screen());

            Point offset = Controller.Board.Offset;
            // Dragging empty board pans it by the given offset.
            Play("drag board 30 40");
            Assert.Equal(new Point(offset.X + 30, offset.Y + 40), Controller.Board.Offset);
        }

        [Fact]
        public void ClearStoresTheBoardInTheHistoryAndEmptiesIt()
        {
            // The count is taken first because the test checks for one added board, not a total.
            int boards = Settings.History.Container.Count;
            Play("tap board 40 60", "press 1", "press 2", "press +", "press 7", "press Clear");
            Assert.Empty(Controller.Board.Elements);
            Assert.DoesNotContain("ElementControl", Screen());
            Assert.Equal(boards + 1, Settings.History.Container.Count);
            // The newest stored board holds the sum 12 + 7.
            Assert.Contains(Board.Deserialize(Settings.History.Container.Values.Last()).Elements.Values, e => e.Content == "19");
        }

        [Fact]
        public void EnterMakesAGridWithResultsAndLinesTakeAnyArgumentOperations()
        {
            // Each ButtonEnter starts a new row, so the column holds 5, 7 and 9, and its result is
            // 21.
            Play("tap board 40 60", "press 5", "press ButtonEnter", "press 7", "press ButtonEnter", "press 9");
            Element grid = Top;
            string screen = Screen();
            foreach (var text in new[] { "\"5\"", "\"7\"", "\"9\"", "\"= 21\"" })
                Assert.Contains(text, screen);

            // Row 4 is the input row after three value rows. Tapping it adds a fourth row.
            Play("tap " + GridCell(grid, 4, 0));
            Assert.Equal(4, grid.Elements.Count);
            // Column 2 is the input column after the value column. Tapping it adds a second
            // column.
            Play("tap " + GridCell(grid, 0, 2));
            Assert.Equal(2, grid.ColumnElements.Count);

            // A column operation must take any number of arguments. Trigonometry is hidden, and
            // Algebra offers Mul but not Div or pow.
            Play("tap " + grid.ColumnElements[0], "press f(x)");
            Assert.DoesNotContain(ScrollerItems(), i => i.Name == "Trigonometry");
            Choose("Algebra");
            Assert.Contains(ScrollerItems(), i => i.Name == "Mul");
            Assert.DoesNotContain(ScrollerItems(), i => i.Name == "Div" || i.Name == "pow");
            Play("press f(x)");
            // The average of 5, 7 and 9 is 7.
            Choose("Statistics"); Choose("Avg");
            Assert.Equal("7", Controller.Board.FindElement(grid.ColumnElements[0]).Content);
            Play("tap board 300 700");
            Assert.Contains("\"= 7\"", Screen());
        }

        [Fact]
        public void GridOptionsAskToBuyInTrialAndSortInsertApplyAndCopyBehindTheGate()
        {
            // ± negates the 7, so the rows hold 10, 9 and -7.
            Play("tap board 40 60", "press 1", "press 0", "press ButtonEnter", "press 9", "press ButtonEnter", "press 7", "press ±", "tap board 300 700");
            Element grid = Top;
            string column = grid.ColumnElements[0];
            // Values reads the first cell of each row, in row order.
            string[] Values() => grid.Elements.Select(r => Controller.Board.FindElement(Controller.Board.FindElement(r).Elements[0]).Content).ToArray();
            // The preset cancel declines the purchase prompts, so none of the gated options change
            // the grid.
            Play("tap " + column, "answer cancel");
            foreach (var option in new[] { "Insert before", "Ascending", "Descending", "Apply to all" })
                Assert.Contains(Paid, Choose(option));
            Play("tap " + Controller.Board.FindElement(grid.Elements[0]).Elements[0], "answer cancel");
            Assert.Contains(Paid, Choose("Copy to row cells"));
            Assert.Contains(Paid, Choose("Copy to column cells"));
            Assert.Equal(new[] { "10", "9", "-7" }, Values());

            LicenseInformation.SetIsTrialForTests(false);
            Play("tap " + column);
            // Ascending and then descending reorder the rows as -7, 9, 10 and back to 10, 9, -7.
            Choose("Ascending");
            Assert.Equal(new[] { "-7", "9", "10" }, Values());
            Choose("Descending");
            Assert.Equal(new[] { "10", "9", "-7" }, Values());

            // Insert before adds a new column ahead of the tapped one. The old column moves to
            // index 1, and the new column is selected.
            Choose("Insert before");
            Assert.Equal(column, grid.ColumnElements[1]);
            Assert.True(Controller.Board.FindElement(grid.ColumnElements[0]).IsSelected);

            Play("tap " + column, "press f(x)");
            Choose("Statistics"); Choose("Avg");
            // Apply to all stores the chosen Avg as the grid's default column operation, whose id
            // is ArithmeticMean.
            Choose("Apply to all");
            Assert.Equal("ArithmeticMean", grid.DefaultColumnOperation.Id);

            Play("tap " + Controller.Board.FindElement(grid.Elements[0]).Elements[0]);
            // Copying the first row's first cell, 10, to its column cells makes every row read 10.
            Choose("Copy to column cells");
            Assert.Equal(new[] { "10", "10", "10" }, Values());
        }
    }
}
