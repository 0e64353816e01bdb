// Stands in for the phone itself: starts CyleRa headless and lets a person use it from a terminal,
// one command a line on stdin (type `help`); after each, the page is printed again if it changed.
// Ends on `quit`, on end of input, or when the app exits.
using System;
using System.Threading;

namespace CyleRa.Host
{
    public static class Program
    {
        const string Help =
@"show                     print the current page
tap <x:Name or text>     tap a toolbar item (by text or icon file), a button, or a label/layout/frame/image
                         with a tap gesture (a list's header and rows, a carousel's item in view too)
toggle <x:Name>          flip a switch or check box
type <x:Name> <text>     set the text of an entry, editor or search bar, or the value of a stepper
pick <x:Name> <index>    choose item <index> (from 0) of a picker, or of the [picker] dialog the app opened
row <x:Name> <index>     tap row <index> (from 0, as printed) of a list
menu [<n>]               open the side menu, or tap its item <n> (from 0)
answer <yes|no|button>   the answer to the next dialog (default: accept / first button)
back                     the phone's back button
wait <ms>                let the app run
quit                     stop";

        public static int Main(string[] args)
        {
            Headless.Start();
            Headless.Settle();
            string line;
            while (!Headless.Exited && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (Console.IsInputRedirected) Headless.Print("> " + line);
                var parts = line.Split(' ', 2);
                var rest = parts.Length > 1 ? parts[1].Trim() : "";
                var words = rest.Split(' ', 2);
                var second = words.Length > 1 ? words[1].Trim() : "";
                try
                {
                    switch (parts[0])
                    {
                        case "show": Headless.Show(); break;
                        case "tap": Headless.Tap(rest); break;
                        case "toggle": Headless.Toggle(rest); break;
                        case "type": Headless.Type(words[0], second); break;
                        case "pick": Headless.Pick(words[0], int.Parse(second)); break;
                        case "row": Headless.Row(words[0], int.Parse(second)); break;
                        case "menu": Headless.Menu(rest == "" ? -1 : int.Parse(rest)); break;
                        // A phone asks the person once a dialog is open; here the answer is queued
                        // beforehand, yes and no as booleans and any other text as the button's
                        // text to choose.
                        case "answer": lock (Headless.Answers) Headless.Answers.Enqueue(rest == "yes" ? true : rest == "no" ? false : (object)rest); break;
                        case "back": Headless.Back(); break;
                        // The loop reads no further command until the sleep ends, so typed lines
                        // wait until then.
                        case "wait": Thread.Sleep(int.Parse(rest)); break;
                        case "quit": return 0;
                        case "help": Headless.Print(Help); break;
                        default: Headless.Print("[?] unknown command; type help"); break;
                    }
                }
                catch (Exception e)
                {
                    Headless.Print("[?] " + e.Message);
                }
                Headless.Settle();
                if (!Headless.Exited) Headless.Show(ifChanged: true); // what the command changed on the page
            }
            return 0;
        }
    }
}
