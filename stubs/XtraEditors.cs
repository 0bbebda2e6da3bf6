// Stand-in for DevExpress.XtraEditors: the few controls that frmSendItems uses, built on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
	/// <summary>
	/// A form.
	/// </summary>
	public class XtraForm : Form
	{
	}

	/// <summary>
	/// A button; as a Windows Forms button it carries a DialogResult and serves as AcceptButton or CancelButton.
	/// </summary>
	public class BaseButton : Button
	{
	}

	/// <summary>
	/// A plain push button.
	/// </summary>
	public class SimpleButton : BaseButton
	{
	}

	/// <summary>
	/// A list box whose items are added between BeginInit and EndInit without redrawing.
	/// </summary>
	public class ListBoxControl : ListBox, ISupportInitialize
	{
		public void BeginInit()
		{
			BeginUpdate();
		}

		public void EndInit()
		{
			EndUpdate();
		}
	}

	/// <summary>
	/// A panel with an appearance and a border style of its own.
	/// </summary>
	public class PanelControl : Panel, ISupportInitialize
	{
		private BorderStyles m_borderStyle;

		public PanelControl()
		{
			Appearance = new PanelAppearance(this);
			BorderStyle = BorderStyles.Default;
		}

		public PanelAppearance Appearance { get; }

		public new BorderStyles BorderStyle
		{
			get { return m_borderStyle; }
			set
			{
				m_borderStyle = value;
				base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>
	/// The look of a panel: its BackColor is applied to the panel while Options.UseBackColor is set.
	/// </summary>
	public class PanelAppearance
	{
		private readonly Control m_owner;
		private Color m_backColor;

		public PanelAppearance(Control owner)
		{
			m_owner = owner;
			Options = new PanelAppearanceOptions(this);
		}

		public PanelAppearanceOptions Options { get; }

		public Color BackColor
		{
			get { return m_backColor; }
			set
			{
				m_backColor = value;
				Apply();
			}
		}

		internal void Apply()
		{
			if (Options.UseBackColor)
			{
				m_owner.BackColor = m_backColor;
			}
		}
	}

	/// <summary>
	/// Which parts of a PanelAppearance are used.
	/// </summary>
	public class PanelAppearanceOptions
	{
		private readonly PanelAppearance m_appearance;
		private bool m_useBackColor;

		public PanelAppearanceOptions(PanelAppearance appearance)
		{
			m_appearance = appearance;
		}

		public bool UseBackColor
		{
			get { return m_useBackColor; }
			set
			{
				m_useBackColor = value;
				m_appearance.Apply();
			}
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	/// <summary>
	/// The border of a PanelControl.
	/// </summary>
	public enum BorderStyles
	{
		Default,
		NoBorder
	}
}
