/*
 * Tests WindowHider against a borderless WinForms form shown on the X server. The random Guid in
 * the title lets Find single the form out among all windows without SingleOrDefault throwing.
 * Tests cover hiding, showing, bounds restored after showing, and activation.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WindowHider;
using Xunit;

namespace Cliente_Saldo.Tests
{
  /// <summary>
  /// Each test opens its own form on the X server named by DISPLAY and finds it through Windows.
  /// </summary>
  public class WindowHiderTests : IDisposable
  {
    private readonly Form form = new Form { Text = "WindowHider " + Guid.NewGuid(), FormBorderStyle = FormBorderStyle.None };

    public WindowHiderTests()
    {
      form.Show();
      Pump();
    }

    public void Dispose()
    {
      form.Dispose();
    }

    /// <summary>
    /// Handles pending messages, gives the X server 100 ms, then handles what arrived, so changes
    /// take effect before asserting.
    /// </summary>
    private static void Pump()
    {
      Application.DoEvents();
      Thread.Sleep(100);
      Application.DoEvents();
    }

    private Window Find(Windows windows)
    {
      return windows.Cast<Window>().SingleOrDefault(window => window.Title == form.Text);
    }

    [Fact]
    public void Listing_FindsTheWindowByTitle_AndLeavesItOutOnceHiddenUnlessInvisibleIsSet()
    {
      Window window = Find(new Windows());
      Assert.NotNull(window);

      window.Visible = false;

      Assert.False(window.Visible);
      Assert.Null(Find(new Windows()));
      // Windows constructed with true as its first argument still lists the hidden window.
      Assert.NotNull(Find(new Windows(true, false)));
    }

    [Fact]
    public void HideThenShow_BringsTheWindowBack()
    {
      Window window = Find(new Windows());

      window.Visible = false;
      window.Visible = true;

      Assert.True(window.Visible);
      Assert.NotNull(Find(new Windows()));
    }

    [Fact]
    public void AWindowThatCoveredTheScreenWhenHidden_ComesBackCoveringIt()
    {
      form.Bounds = Screen.PrimaryScreen.Bounds;
      Pump();
      Window window = Find(new Windows());

      window.Visible = false;
      // Shrinks the form while hidden; showing is expected to restore full-screen bounds
      // regardless.
      form.Size = new Size(200, 100);
      Pump();
      window.Visible = true;
      Pump();

      Assert.Equal(Screen.PrimaryScreen.Bounds, form.Bounds);
    }

    [Fact]
    public void Activate_GivesTheWindowTheFocus()
    {
      Window window = Find(new Windows());

      window.Activate();
      Pump();

      Assert.Same(form, Form.ActiveForm);
    }
  }
}
