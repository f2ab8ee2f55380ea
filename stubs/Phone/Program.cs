// Stands in for the phone: a console phone with the app on it. It prints the visible page as
// text after each command and reads commands, one a line, from stdin (typed or a piped file).
//
// Commands ([n] is a number shown on the screen):
//   tap n               tap a button, toolbar item, list row or a view with a tap gesture
//   type n <text>       type text into an entry, editor or search bar (replaces what is there)
//   pick n <i or text>  choose in a picker, by index or by (part of) the choice's text
//   date n <yyyy-mm-dd> set a date picker
//   time n <hh:mm>      set a time picker
//   toggle n            flip a switch
//   search n <text>     type into a search bar and press its search button
//   scroll n            scroll a list to its end (its last row appears)
//   answer <text>       press a dialog button by its text; for a prompt, the text typed into it
//                       (the prompt's cancel button text cancels it)
//   back                the phone's back key
//   wait <ms>           let the app run for a while, then show the screen
//   screen              show the screen again
//   quit                leave
// Empty lines and lines starting with # are skipped. The screen is printed once the app has
// been idle for a moment (no posted work for 200 ms and no HTTP request in flight).
// The program ends on quit, at the end of input, or when the app closes (back on its last page).
using System;

namespace Calvavik.Tiltak.StandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Phone phone;
            try
            {
                phone = Phone.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return 1;
            }
            Console.Write(phone.Screen);
            var echo = Console.IsInputRedirected;
            string line;
            while (!phone.Closed && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (echo) Console.WriteLine("> " + line);
                var output = phone.Do(line);
                Console.Write(output.EndsWith("\n") ? output : output + "\n");
            }
            phone.Quit();
            return 0;
        }
    }
}
