using System;

namespace WindowHider
{
  /// <summary>
  /// Wraps one top-level window handle. Visible is a cached flag that changes only when
  /// ShowWindowAsync reports success. It starts true and is never re-read from the window.
  /// </summary>
  public class Window
  {
    private IntPtr m_hWnd;
    private string m_Title;
    private bool m_Visible;
    private bool m_WasMaximized;
    private string m_Process;


    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool IsIconic(IntPtr hWnd);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool IsZoomed(IntPtr hWnd);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern IntPtr GetForegroundWindow();

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern IntPtr AttachThreadInput(IntPtr idAttach, IntPtr idAttachTo, int fAttach);

    public IntPtr Handle
    {
      get { return m_hWnd; }
    }
    public string Title
    {
      get { return m_Title; }
    }
    public string Process
    {
      get { return m_Process; }
    }
    public bool Visible
    {
      get { return m_Visible; }
      // Showing uses 3 (SW_SHOWMAXIMIZED) if the window was maximized when it was last hidden, and
      // 1 (SW_SHOWNORMAL) otherwise. m_WasMaximized is set only when hiding, so a window that was
      // never hidden here is shown normal.
      set
      {
        if (value == true)
        {
          if (this.m_WasMaximized)
          {
            //Window was hidden
            if (ShowWindowAsync(this.m_hWnd, 3))
              m_Visible = true;
          }
          else
          {
            //Window was hidden
            if (ShowWindowAsync(this.m_hWnd, 1))
              m_Visible = true;
          }
        }
        if (value == false)
        {
          //If ShowWindowAsync(this.m_hWnd, 0) is used to minimize the window.
          //when it is shown again it will be minimized so here we detect if its maximized
          //and later we can make it maximized again if needed
          this.m_WasMaximized = IsZoomed(this.m_hWnd); 
          //Dont use ShowWindowAsync(this.m_hWnd, 6); otherwise window goes down in Z order.
          if (ShowWindowAsync(this.m_hWnd, 0))
            m_Visible = false;
        }
      }
    }


    public Window(string Title, IntPtr hWnd, string Process)
    {
      m_Visible = true;
      m_WasMaximized = false;
      m_Title = Title;
      m_hWnd = hWnd;
      m_Process = Process;
    }

    /// <summary>
    /// Falls back to the module file name when the title is empty, so untitled windows still get a
    /// label.
    /// </summary>
    public override string ToString()
    {
      if (m_Title.Length > 0)
      {
        return m_Title;
      }
      else
      {
        return m_Process;
      }
    }
    /// <summary>
    /// Brings the window to the front. It is then restored if minimized, or shown normal otherwise.
    /// </summary>
    public void Activate()
    {
      //Check whether we already have focus, just to avoid unnecessary processing as we might be called multiple times
      if (this.m_hWnd == GetForegroundWindow())
        return;

      // The second argument is null, so only the thread id is returned, not the process id.
      IntPtr ForegroundThreadId = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
      IntPtr WindowThreadId = GetWindowThreadProcessId(m_hWnd, IntPtr.Zero);

      // SetForegroundWindow is usually refused for a window on another thread's input queue.
      // Attaching the foreground thread's input to the target thread lets the call take effect,
      // and detaching right after keeps the queues separate.
      if (ForegroundThreadId != WindowThreadId)
      {
        AttachThreadInput(ForegroundThreadId, WindowThreadId, 1);
        SetForegroundWindow(m_hWnd);
        AttachThreadInput(ForegroundThreadId, WindowThreadId, 0);

      }
      else
        SetForegroundWindow(m_hWnd);

      if (IsIconic(m_hWnd))
      {
        ShowWindowAsync(m_hWnd, 9); //9 = SW_RESTORE                       
      }
      else
      {
        //1 = SW_SHOWNORMAL Previous window position will be used instead of showing maximized
        //The user may have switched forcus between two windows
        //while we think one of them want Maximized so this fixes the issue
        ShowWindowAsync(m_hWnd, 1);
      }
    }

  }
  /// <summary>
  /// Enumerates top-level windows once, in the constructor, so the list is a snapshot. The object
  /// is its own enumerator and the position is shared, so call Reset before enumerating again.
  /// </summary>
  public class Windows : System.Collections.IEnumerable, System.Collections.IEnumerator
  {

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern int GetWindowText(int hWnd, System.Text.StringBuilder text, int count);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern int GetWindowModuleFileName(int hWnd, System.Text.StringBuilder text, int count);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern int EnumWindows(EnumWindowsProc ewp, int lParam);

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool IsWindowVisible(int hWnd);

    //delegate used for EnumWindows() callback function
    public delegate bool EnumWindowsProc(int hWnd, int lParam);

    //indexer member for returning an individual window
    private int curIndex;
    System.Collections.ArrayList Collection;
    private bool _invisible = false;
    private bool _untitled = false;

    /// <summary>
    /// Returns all windows
    /// </summary>
    /// <param name="Invisible">Include invisible windows</param>
    /// <param name="Untitled">Include unnamed or untitled windows</param>
    public Windows(bool Invisible, bool Untitled)
    {
      curIndex = -1;
      //create our ArrayList and fill it with windows
      Collection = new System.Collections.ArrayList();
      _invisible = Invisible;
      _untitled = Untitled;
      EnumWindowsProc ewp = new EnumWindowsProc(EvalWindow);
      //go through all windows
      EnumWindows(ewp, 0);
    }
    //constructor which enumerates all windows and stores
    //references to them in the ArrayList
    public Windows()
    {
      // Both filter flags stay false, so only visible windows with a non-empty title are
      // collected.
      curIndex = -1;
      //create our ArrayList and fill it with windows
      Collection = new System.Collections.ArrayList();
      EnumWindowsProc ewp = new EnumWindowsProc(EvalWindow);
      //go through all windows
      EnumWindows(ewp, 0);
    }
    //callback function for EnumWindows(). Pass in handle and
    //text for each visible window to our ArrayList
    private bool EvalWindow(int hWnd, int lParam)
    {
      // Returning true tells EnumWindows to continue. Skipped windows must also return true, or
      // enumeration stops early.
      if (_invisible == false)
        if (IsWindowVisible(hWnd) == false)
          return true;

      // Buffers hold 256 characters, so longer titles and module names are cut off.
      System.Text.StringBuilder txt = new System.Text.StringBuilder(256);
      System.Text.StringBuilder txtProcess = new System.Text.StringBuilder(256);

      GetWindowModuleFileName(hWnd, txtProcess, 256);

      GetWindowText(hWnd, txt, 256);
      if (_untitled == false)
      {
        if (txt.Length == 0)
        {
          return true;
        }

      }

      //We add all windows with titles to the ArrayList

      Collection.Add(new Window(txt.ToString(), (System.IntPtr)hWnd, txtProcess.ToString()));

      return true;
    }
    //these methods added to allow enumeration of the windows
    public System.Collections.IEnumerator GetEnumerator()
    {
      return this;
    }
    public bool MoveNext()
    {
      curIndex++;
      if
          (curIndex < Collection.Count)
      {
        return true;
      }
      else
      {
        return false;
      }
    }
    public void Reset()
    {
      curIndex = -1;
    }
    public object Current
    {
      get
      {
        // Before the first MoveNext, or after it returns false, curIndex is out of range and
        // ArrayList throws ArgumentOutOfRangeException.
        return Collection[curIndex];
      }
    }
  }
}
