// A stand-in for the console's Guide message box, which MonoGame lacks: it is shown and answered on the console.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices;

public enum MessageBoxIcon
{
    None, Error, Warning, Alert
};

public static class Guide
{
    public static bool IsVisible { get; private set; }

    public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
    {
        IsVisible = true;
        Console.WriteLine($"[{icon}] {title}\n{text}");
        int Number = 0;
        foreach (string Button in buttons) Console.WriteLine($"{Number++}: {Button}");
        return Task.Run(() => int.TryParse(Console.ReadLine(), out int Chosen) ? Chosen : (int?)null);
    }

    public static int? EndShowMessageBox(IAsyncResult result)
    {
        IsVisible = false;
        return ((Task<int?>)result).Result;
    }
}
