/*
 * Takes one window title, prints each window that Windows enumerates with its handle and process,
 * then hides, shows and activates the matching window, printing Visible after each change. Exit
 * code 2 means wrong argument count, 1 means no title matched.
 */
using System;
using WindowHider;

namespace WindowHider.Example
{
  /// <summary>
  /// Lists the windows, then hides, shows and activates the one whose title is given.
  /// </summary>
  class Program
  {
    static int Main(string[] args)
    {
      if (args.Length != 1)
      {
        Console.Error.WriteLine("usage: WindowHider.Example.exe TITLE");
        return 2;
      }
      Window found = null;
      foreach (Window window in new Windows())
      {
        Console.WriteLine($"{window.Handle}: {window} ({window.Process})");
        // No break, so with duplicate titles the last window listed is the one used.
        if (window.Title == args[0])
          found = window;
      }
      if (found == null)
      {
        Console.Error.WriteLine($"no window titled \"{args[0]}\"");
        return 1;
      }
      found.Visible = false;
      Console.WriteLine($"hidden: Visible = {found.Visible}");
      found.Visible = true;
      Console.WriteLine($"shown: Visible = {found.Visible}");
      found.Activate();
      Console.WriteLine("activated");
      return 0;
    }
  }
}
