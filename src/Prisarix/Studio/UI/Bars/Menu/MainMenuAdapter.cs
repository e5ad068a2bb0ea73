/*
 * Adapts a WPF Menu to the command bar interfaces as the top-level bar. It has no parent; most
 * members return fixed values and their setters ignore input. Its children are the registered bars
 * whose Parent is this adapter, and Create builds them in order of their Index.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using Prisarix.Studio.Core;

namespace Prisarix.Studio.UI.Bars.Menu
{
  class MainMenuAdapter : ICommandBar
  {
    private BarList _Childs;
    private System.Windows.Controls.Menu _Control;

    public virtual void ShowContextMenu()
    {
    }

    #region IControl Members

    public Point Location
    {
      get
      {
        return new Point();
      }
      set
      {
      }
    }

    public Size Size
    {
      get
      {
        return new Size();
      }
      set
      {
      }
    }

    #endregion

    #region IControl Members

    public virtual string Name
    {
      get
      {
        return "MainMenu";
      }
      set
      {
      }
    }

    #endregion

    #region ICommandBar Members

    public virtual ICommandBar Parent
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Collected from the studio's bars on first access and cached, so bars registered later are
    /// not included.
    /// </summary>
    public virtual IBars Childs
    {
      get
      {
        if (_Childs == null)
        {
          _Childs = new BarList();
          foreach (ICommandBar c in Core.Studio.Instance.Bars)
          {
            if (c.Parent == this)
              _Childs.Add(c);
          }
        }
        return _Childs;
      }
    }

		public virtual IControls Controls
		{
			// Each read returns a new empty list.
			get { return new ControlList(); }
		}

    #endregion

    #region ICommandControl Members

    public virtual object Control
    {
      get
      {
        return _Control;
      }
      // A value that is not a Menu is stored as null.
      set
      {
        _Control = value as System.Windows.Controls.Menu;
      }
    }

		public virtual string Text
    {
      get { return string.Empty;  }
      set { }
    }

		public int Index
		{
			get { return 0; }
			set { }
		}
		
		public virtual bool Visible
    {
      get { return true; }
      set { }
    }

    public virtual bool Enabled
    {
      get
      {
        return true;
      }
      set
      {
      }
    }

    public virtual ICommand Command
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

		public virtual System.Drawing.Image Icon
		{
			get { return null; }
			set { }
    }

		public virtual void Execute()
    {
    }

    public virtual void Show()
    {
    }

    public virtual void Hide()
    {
    }

		public virtual object ParentControl
    {
			// Parent always returns null here, so setting this property has no
			// effect.
			set { if (Parent != null) Parent.Control = value; }
		}

		public virtual ICommandControl CreateControl(string name, ICommand command)
    {
      return null;
    }

    public virtual void RemoveControl(ICommandControl c)
    {
    }

    #endregion

    /// <summary>
    /// Creates a Menu when none was passed in, then sorts the children by Index with Array.Sort
    /// over a key array and a matching item array, and calls Create on each child in that order.
    /// Indices 2, 0, 1 create the children in the order of 0, 1, 2.
    /// </summary>
    public virtual void Create()
    {
      if (_Control == null)
        _Control = new System.Windows.Controls.Menu();
      var inds = new System.Collections.ArrayList();
      var l = new System.Collections.ArrayList();
			foreach (ICommandBar i in Childs)
      {
				// Each child bar is also read as an ICommandControl to get its Index.
				inds.Add(((ICommandControl)i).Index);
        l.Add(i);
      }
      int[] ind = new int[inds.Count];
      object[] cbs = new object[l.Count];
      inds.CopyTo(ind);
      l.CopyTo(cbs);
      Array.Sort(ind, cbs);
      foreach (ICommandBar c in cbs)
      {
        c.Create();
      }
    }

    #region Constructor

    public MainMenuAdapter(System.Windows.Controls.Menu menu)
    {
      _Control = menu;
    }

    #endregion
  }
}
