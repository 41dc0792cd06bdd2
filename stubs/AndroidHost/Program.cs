// Stand-in for the Android device: starts the app as Android does (its MainLauncher activity on a
// UI thread) and lets a person use it through commands on standard input; `screen` prints it.
// Usage: dotnet run --project stubs/AndroidHost [-- --data <folder>]
using System;
using System.IO;
using AndroidHost;

var data = Path.Combine(Path.GetTempPath(), "calculator2-androidhost");
for (var i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--data") { data = args[i + 1]; }
}

const string Help = "commands: tap <id> [n], taptext <text>, longtap <id>, type <id> <text>, key <chars>, press <Keycode>, menu <id>, drawer <id>, popup <id>, "
    + "row <list id> <n or text>, swipe <list id> <n>, dialog <button or item>, back, screen, quit";

using var driver = new Driver(data);
Console.WriteLine($"data folder: {data}");
Console.WriteLine(Help);
Console.Write(driver.Screen());
var intents = driver.Intents.Count;

string line;
while ((line = Console.ReadLine()) != null)
{
    var parts = line.Trim().Split(' ', 2);
    var command = parts[0];
    var rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
    var words = rest.Split(' ', 2);
    var last = words.Length > 1 ? words[1] : string.Empty;
    try
    {
        switch (command)
        {
            case "": break;
            case "tap": if (words.Length > 1) { driver.Tap(words[0], int.Parse(last)); } else { driver.Tap(rest); } break;
            case "taptext": driver.TapText(rest); break;
            case "longtap": driver.LongTap(rest); break;
            case "type": driver.Type(words[0], last); break;
            case "key": driver.Key(rest); break;
            case "press": driver.Press(Enum.Parse<Android.Views.Keycode>(rest)); break;
            case "menu": driver.Menu(rest); break;
            case "drawer": driver.Drawer(rest); break;
            case "popup": driver.Popup(rest); break;
            case "row": if (int.TryParse(last, out var n)) { driver.Row(words[0], n); } else { driver.Row(words[0], last); } break;
            case "swipe": driver.Swipe(words[0], int.Parse(last)); break;
            case "dialog": driver.Dialog(rest); break;
            case "back": driver.Back(); break;
            case "screen": Console.Write(driver.Screen()); break;
            case "quit": return;
            default: Console.WriteLine(Help); break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine($"error: {e.GetType().Name}: {e.Message}");
    }
    // No other app is here: intents the app starts (browser, e-mail) are printed instead.
    for (; intents < driver.Intents.Count; intents++)
    {
        Console.WriteLine($"intent: {driver.Intents[intents]}");
    }
    if (driver.Activity.IsFinishing)
    {
        Console.WriteLine("The app has finished.");
        return;
    }
}
