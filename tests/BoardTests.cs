/*
 * xUnit tests that drive the calculator through scripted phone input (board taps, key presses,
 * holds, double taps, scroller choices, deactivation) and check the result both in the
 * controller's element model and in the text dump of the rendered screen. xUnit builds a new
 * BoardTests for every test, so the constructor's Reset runs before each one. Drawn cuts the dump
 * down to the lines from the board canvas up to the scroller control, so Shows only matches
 * strings drawn on the board, not on the keyboard or scroller.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using Blackboard_Calculator_WP7;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.Operations;
using Blackboard_Calculator_WP7.TextResources;
using Microsoft.Phone.Marketplace;
using Xunit;
using static Blackboard_Calculator.Tests.Phone;

namespace Blackboard_Calculator.Tests
{
    public class BoardTests
    {
        public BoardTests() { Reset(); }

        // What the screen shows of the board
        static string Drawn() => string.Join("\n", Screen().Split('\n').SkipWhile(l => !l.Contains("Canvas Board")).TakeWhile(l => !l.Contains("ScrollerControl")));

        /// <summary>
        /// The text is wrapped in quotes so it has to match a whole drawn string: Shows("= 9")
        /// fails on a drawn "= 98". On failure the board dump is the assert message.
        /// </summary>
        static void Shows(string text) { var d = Drawn(); Assert.True(d.Contains("\"" + text + "\""), d); }

        [Fact]
        public void DeactivationSavesTheBoardHistoryAndOperationUsageForTheNextStart()
        {
            Play("tap board 40 60", "press 5", "press Clear", "tap board 40 60", "press 9", "press f(x)");
            Choose(AppResources.Statistics);
            Choose("Max");
            Play("press 4", "deactivate");
            // Elements are reduced to id plus content and sorted, so the comparison after
            // reloading ignores dictionary order.
            var board = Controller.Board.Elements.Values.Select(e => e.Id + e.Content).OrderBy(s => s).ToList();
            DateTime used = OperationGroup.Items["Statistics"].LastUsageTime;

            // a new start reads the phone's settings file; the board, history and usage order come back as App and Controller load them
            IsolatedStorageSettings.Folder = IsolatedStorageSettings.Folder;
            // Usage times are wiped in memory, so the later equality check passes only if
            // reloading the saved settings brings them back.
            foreach (var group in OperationGroup.Items.Values) group.LastUsageTime = default(DateTime);
            Controller.Board = Board.Deserialize(Settings.CurrentBoard);
            Board.DeserializeUnitOperationPreferences(Settings.OperationUnitPreferences);
            Controller.DrawBoard();

            Assert.Equal(board, Controller.Board.Elements.Values.Select(e => e.Id + e.Content).OrderBy(s => s));
            // The saved history must hold exactly one entry.
            Assert.Single(History.Deserialize((string)IsolatedStorageSettings.ApplicationSettings["History"]).Container);
            Assert.Equal(used, OperationGroup.Items["Statistics"].LastUsageTime);
            Shows("= 9");
            Play("tap board 300 600", "tap board 40 400", "press f(x)");
            // Statistics, the group used just before deactivation, must come at index 1 of the
            // scroller list after the reload.
            Assert.Equal(AppResources.Statistics, ScrollerItems().Select(i => i.Name).ToList()[1]);
        }

        [Fact]
        public void TapOnTheBoardMakesASelectedElementOrOnlyDeselects()
        {
            Play("tap board 40 60");
            Assert.True(Top.IsSelected);
            // The new element sits at the tapped point.
            Assert.Equal(new Point(40, 60), Top.Offset);

            Play("press 5", "tap board 40 300");
            Assert.False(Top.IsSelected);

            Play("tap board 40 300");
            var created = Controller.Board.Elements.Values.Single(e => e.Content != "5");
            Assert.True(created.IsSelected);
            // After a tap that only deselected, a second tap on an empty spot creates a new
            // element, so two ElementControl lines are on screen.
            Assert.Equal(2, Screen().Split('\n').Count(l => l.Trim().StartsWith("ElementControl ")));

            Play("tap board 200 500");
            Assert.Equal("5", Top.Content);
        }

        [Fact]
        public void TypingWritesDigitsAndOneDecimalSeparatorBackDeletesSignChangesHoldDeletes()
        {
            // The leading 0 and the second "." are both dropped: 0, 1, ., 5, ., 2 gives "1.52".
            Play("tap board 40 60", "press 0", "press 1", "press .", "press 5", "press .", "press 2");
            Shows("1.52");
            // Back removes the 2 to give "1.5", and ± turns it into "-1.5".
            Play("press ButtonBack", "press ±");
            Shows("-1.5");
            Play("hold ButtonBack");
            Assert.Empty(Controller.Board.Elements);
        }

        [Fact]
        public void KeyboardOperationsShowTheExpressionAndItsResult()
        {
            Play("tap board 40 60", "press 1", "press 2", "press +", "press 7");
            string screen = Screen();
            Assert.Contains("\"12\"", screen);
            Assert.Contains("\"+\"", screen);
            // 12 + 7 draws the operand, the operator sign and the result "= 19".
            Assert.Contains("\"= 19\"", screen);
        }

        [Fact]
        public void GroupingASelectionMakesTheSelectedElementsTheOperationsArguments()
        {
            Play("tap board 40 60", "press 3", "tap board 300 600", "tap board 40 300", "press 4", "tap board 300 600");
            // A double tap on 3 and a tap on 4 select both, and × takes them as its arguments: 3 ×
            // 4 = 12.
            Play("doubletap " + Id("3"), "tap " + Id("4"), "press ×");
            Assert.Equal(new[] { "3", "4" }, Top.Elements.Select(id => Controller.Board.Elements[id].Content));
            Shows("= 12");
        }

        [Fact]
        public void FormulaScrollerOpensGroupsGoesBackAndAppliesTheOperationShowingArgumentNames()
        {
            Play("tap board 40 60", "press 3", "press f(x)");
            var top = new[] { "constants", AppResources.Algebra, AppResources.Geometry, AppResources.Trigonometry, AppResources.Statistics };
            Assert.Equal(top.OrderBy(s => s), ScrollerItems().Select(i => i.Name).ToList().OrderBy(s => s));
            Choose(AppResources.Geometry);
            Assert.Equal(new[] { "", AppResources.Area, AppResources.Perimeter, AppResources.SurfaceArea, AppResources.Volume }, ScrollerItems().Select(i => i.Name).ToList().OrderBy(s => s));
            Choose("");
            Assert.Equal(top.OrderBy(s => s), ScrollerItems().Select(i => i.Name).ToList().OrderBy(s => s));

            Choose(AppResources.Geometry);
            Choose(AppResources.Area);
            Choose("RectangleArea");
            Shows("width");
            Shows("length");
            // 4 fills the second argument: 3 × 4 = 12. Once filled, the "width" placeholder is no
            // longer drawn.
            Play("press 4", "tap board 300 600");
            Shows("= 12");
            Assert.DoesNotContain("\"width\"", Drawn());
        }

        [Fact]
        public void PaidOperationPromptsThePurchaseAndFullLicenceAppliesIt()
        {
            Play("tap board 40 60", "press 2", "press f(x)");
            Choose(AppResources.Algebra);
            string output = Choose("pow");
            Assert.Contains("[MessageBox] ", output);
            Assert.Contains(AppResources.PaidOption, output);
            // In trial mode choosing pow only shows the purchase prompt, and no operation is
            // attached.
            Assert.Null(Top.Operation);

            LicenseInformation.SetIsTrialForTests(false);
            Play("press f(x)");
            Choose(AppResources.Algebra);
            Choose("pow");
            Play("press 3");
            // With the full licence pow is applied: 2 to the power of 3 = 8.
            Shows("= 8");

            string[] functions = { "sinh", "cosh", "tanh" }, results = { "= 1.18", "= 1.54", "= 0.76" }; // of 1, not of 1°
            for (int i = 0; i < functions.Length; i++)
            {
                // Each function gets its own element further down the board: the tap at 300,700
                // deselects, then a new element is made at y 200, 300 and 400.
                Play("tap board 300 700", "tap board 40 " + (200 + 100 * i), "press 1", "press f(x)");
                Choose(AppResources.Trigonometry);
                Choose(functions[i]);
                Shows(results[i]);
            }
        }

        [Fact]
        public void ScrollerForAGridColumnListsOnlyOperationsTakingAnyNumberOfArguments()
        {
            Play("tap board 40 60", "press 5", "press ButtonEnter", "press 7");
            // Enter stacks 7 under 5 as a column, which shows their sum, 12.
            Shows("= 12");
            Play("tap " + Top.ColumnElements[0], "press f(x)");
            Assert.Equal(new[] { "constants", AppResources.Algebra, AppResources.Statistics }.OrderBy(s => s), ScrollerItems().Select(i => i.Name).ToList().OrderBy(s => s));
            Choose(AppResources.Algebra);
            Assert.Equal(new[] { "", "Mul", "Sub", "Sum" }, ScrollerItems().Select(i => i.Name).ToList().OrderBy(s => s));
            Choose("Mul");
            Shows("(Mul)");
            Play("tap board 300 600");
            // Mul applied to the column gives 5 × 7 = 35.
            Shows("= 35");
        }

        [Fact]
        public void ConstantsFromTheScrollerEnterTheSelectedElement()
        {
            Play("tap board 40 60", "press f(x)");
            Choose("constants");
            Choose("π");
            // Compared with π to 12 decimal places.
            Assert.Equal(Math.PI, double.Parse(Top.Content), 12);
            Play("press ×", "press f(x)");
            Choose("constants");
            Choose("e");
            // π × e = 8.5397…, drawn rounded as 8.54.
            Shows("= 8.54");
        }

        [Fact]
        public void NaturalPriorityBracketsOnlyALowerPriorityExpressionInsideAHigherOne()
        {
            // 10 − 2 × 3 − 1: × takes the last argument, the next − climbs over it and joins the first −
            Play("tap board 40 60", "press 1", "press 0", "press -", "press 2", "press ×", "press 3", "press -", "press 1");
            Shows("= 3");
            Assert.DoesNotContain("\"(\"", Drawn());

            // Multiplying the whole expression by 5 needs one bracket pair: (10 − 2 × 3 − 1) × 5 =
            // 15.
            Play("tap " + Top.Id, "press ×", "press 5");
            Shows("= 15");
            string screen = Screen();
            Assert.Equal(1, screen.Split('\n').Count(l => l.Trim() == "TextBlock \"(\""));
            // The "(" comes before "10" and the ")" before "5", so the brackets enclose the whole
            // earlier expression.
            Assert.True(screen.IndexOf("\"(\"") < screen.IndexOf("\"10\"") && screen.IndexOf("\")\"") < screen.IndexOf("\"5\""));
        }

        [Fact]
        public void DivisionByZeroAndBadInputShowTheErrorResult()
        {
            Play("tap board 40 60", "press 5", "press ÷", "press 0");
            // 5 ÷ 0 shows the error result.
            Shows("= " + Settings.ErrorResult);
            Play("press 2");
            // Typing 2 after the 0 gives 2 as the divisor, not 02: 5 ÷ 2 = 2.5.
            Shows("= 2.5");

            Play("tap board 300 600", "tap board 40 300", "press 4", "press ±", "press f(x)");
            Choose(AppResources.Algebra);
            Choose("√");
            // The square root of −4 also shows the error result.
            Shows("= " + Settings.ErrorResult);
        }

        [Fact]
        public void BackRemovesAnEmptyArgumentAndHoldBackDeletesEverySelectedElement()
        {
            Play("tap board 40 60", "press 7", "press +", "press ButtonBack");
            Assert.Equal("7", Top.Content);
            // Back on the still-empty second argument of + removes the operation, leaving 7 alone.
            Assert.DoesNotContain("\"+\"", Drawn());
            Play("press ±", "press ±");
            // Two sign changes give back the original 7.
            Assert.Equal("7", Top.Content);

            Play("tap board 300 600", "tap board 40 300", "press 8", "tap board 300 600");
            Play("doubletap " + Id("7"), "tap " + Id("8"), "hold ButtonBack");
            Assert.Empty(Controller.Board.Elements);

            // the Back key lifted after the hold is no Back press, the next one is
            Play("tap board 40 60", "press 4", "press 2", "press ButtonBack");
            // Typing 42 and pressing Back leaves 4.
            Assert.Equal("4", Top.Content);
        }
    }
}
