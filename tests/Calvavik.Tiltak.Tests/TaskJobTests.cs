/*
 * Tests the task list opened from the main page: its order by deadline, paging on scroll, the week
 * filters, and the details form for marking a task done or not applicable. Rows are read from
 * screen text. The deadline is the text between "row: " and the first '|', and "n/a" means the
 * task has none.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Calvavik.Tiltak.Mobile.Helpers;
using Xunit;

namespace Calvavik.Tiltak.Tests
{
    /// <summary>The task list with its week filters, and a task's details marked done.</summary>
    public class TaskJobTests
    {
        private static AppRun OpenTasks()
        {
            var run = new AppRun();
            run.Tap("(FASTasks)");
            return run;
        }

        /// <summary>The deadlines shown in the list's rows, "n/a" for none.</summary>
        private static string[] Deadlines(string screen) =>
            Regex.Matches(screen, @"row: ([^|]+) \|").Select(m => m.Groups[1].Value.Trim()).ToArray();

        /// <summary>
        /// Throws on "n/a", so callers skip those rows before parsing.
        /// </summary>
        private static DateTime Date(string shown) => DateTime.ParseExact(shown, "dd.MM.yy", null);

        [Fact]
        public void TaskListShowsOpenTasksByDeadlineAndPagesOn()
        {
            using var run = OpenTasks();
            var first = Deadlines(run.Screen);
            // The first page holds 20 rows: tasks without a deadline come first, then dated ones
            // in ascending order.
            Assert.Equal(20, first.Length);
            var noDeadline = first.TakeWhile(d => d == "n/a").Count();
            Assert.True(noDeadline > 0);
            var dated = first.Skip(noDeadline).Select(Date).ToList();
            Assert.Equal(dated.OrderBy(d => d), dated);

            // One scroll loads the rest, and a second scroll must add nothing.
            var all = Deadlines(run.Do($"scroll {run.Phone.Find("list:")}"));
            Assert.True(all.Length > 20);
            Assert.Equal(all.Length, Deadlines(run.Do($"scroll {run.Phone.Find("list:")}")).Length);
        }

        [Theory]
        [InlineData("Denne uke", 0)]
        [InlineData("Neste uke", 7)]
        public void WeekFiltersKeepDeadlinesFromMondayToSunday(string filter, int offset)
        {
            using var run = OpenTasks();
            // The week starts from FirstDayOfWeek, plus 7 days for next week. Every shown deadline
            // must fall within the seven days from it, both ends included, and Alle must show more
            // rows.
            var monday = DateTime.Today.FirstDayOfWeek().AddDays(offset);
            var shown = Deadlines(run.Pick("Velg filter", filter));
            Assert.NotEmpty(shown);
            Assert.All(shown.Select(Date), d => Assert.InRange(d, monday, monday.AddDays(6)));
            Assert.True(Deadlines(run.Pick("Velg filter", "Alle")).Length > shown.Length);
        }

        [Fact]
        public void MarkingATaskDoneTakesItOffTheOpenList()
        {
            using var run = OpenTasks();
            // Picks the first task that has a deadline, takes its name from the second column, and
            // taps it by the number in brackets.
            var row = run.Screen.Split('\n').First(l => l.Contains("row: ") && !l.Contains("n/a"));
            var name = row.Split('|')[1].Trim();
            var details = run.Do($"tap {Regex.Match(row, @"\[(\d+)\]").Groups[1].Value}");
            Assert.Contains("Frist", details);
            Assert.Contains("Beskrivelse", details);

            run.Type("Kommentar", "Gjennomført " + name);
            run.Do($"toggle {run.After("Utført")}");
            // Going back with unsaved changes asks for confirmation, and Nei stays on the details.
            Assert.Contains(Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, run.Do("back"));
            Assert.Contains("Frist", run.Do("answer Nei"));

            var list = run.Tap("Lagre");
            Assert.Contains("== Oppgaver ==", list);
            // The row's text from "row:" on must be gone from the open list once the task is saved
            // as done.
            Assert.DoesNotContain(row.Substring(row.IndexOf("row:")), list);
        }

        [Fact]
        public void NotApplicableNeedsAReasonBeforeSaving()
        {
            using var run = OpenTasks();
            run.Do($"tap {run.After("row:")}");
            run.Do($"toggle {run.After("Uaktuell")}");
            // Turning Uaktuell on also turns on the switch on the line after Utført.
            Assert.Contains("switch: on", run.Screen.Split('\n').SkipWhile(l => !l.Contains("Utført")).ElementAt(1));
            // Lagre stays disabled until a reason is typed.
            Assert.EndsWith("is disabled", run.Phone.Do($"tap {run.Phone.Find("Lagre")}"));
            run.Type("Årsak", "Flyttet");
            Assert.Contains("== Oppgaver ==", run.Tap("Lagre"));
        }

        [Fact]
        public void ARepeatingTaskIsShownReadOnly()
        {
            using var run = OpenTasks();
            var details = run.Tap("Ukesrapport");
            Assert.Contains("Denne oppgaven er repeterende", details);
            // A repeating task's Utført switch can't be toggled.
            Assert.EndsWith("is disabled", run.Phone.Do($"toggle {run.After("Utført")}"));
        }
    }
}
