/*
 * Wraps one absence record for display, turning its start and end date-times into day.month
 * strings such as "05.03" for 5 March, with the year dropped. Both getters read Absence, so it
 * must be set first, as the constructor does.
 */
using System.Runtime.CompilerServices;
using Calvavik.Tiltak.Entities.Entities;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class AbsenceRow
    {
        public AbsenceAbsence Absence { get; set; }

        public string StartDateString
        {
            get
            {
                var val = Absence.StartDateTime;

                // Pads single digits by hand, so day 7 becomes "07" and day 12 stays "12".
                var day = val.Day < 10 ? "0" + val.Day : val.Day.ToString();
                var month = val.Month < 10 ? "0" + val.Month : val.Month.ToString();

                return day + "." + month;
            }
        }

        public string EndDateString
        {
            get
            {
                var val = Absence.EndDateTime;

                var day = val.Day < 10 ? "0" + val.Day : val.Day.ToString();
                var month = val.Month < 10 ? "0" + val.Month : val.Month.ToString();

                return day + "." + month;
            }
        }

        public AbsenceRow(AbsenceAbsence a)
        {
            Absence = a;
        }
    }
}
