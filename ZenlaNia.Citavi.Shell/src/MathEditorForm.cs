using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Gibraltar.Agent;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public class MathEditorForm : ProjectShellForm
	{
		#region Fields
		private string _formulaText = string.Empty;
		private string _formulaRtf = string.Empty;
		private ComboBoxHelperCollection _formulaEditorPopupHelpers = new ComboBoxHelperCollection();

		private CitaviHelpBox helpBox;
		private Panel contentPanel;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button acceptButton;
		private Panel paddingPanel;
		private ToolbarsManager toolbarsManager;
		private TextEditor formulaTextEditor;
		private ZenlaNia.Controls.Button previewButton;
		private WordProcessorControl previewWordProcessor;
		private ZenlaNia.Controls.Label formulaLabel;
		private UltraToolbarsDockArea _MathEditorForm_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _MathEditorForm_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _MathEditorForm_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _MathEditorForm_Toolbars_Dock_Area_Bottom;
		// Required designer variable.
		private IContainer components;
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			((ISupportInitialize)toolbarsManager).BeginInit();
			this.InitSymbolTools();
			((ISupportInitialize)toolbarsManager).EndInit();

			this._formulaEditorPopupHelpers.Sort();
			this.formulaTextEditor.ListItems = this._formulaEditorPopupHelpers;
			this._formulaEditorPopupHelpers = null;

			((ComboBoxTool)this.toolbarsManager.Tools["FormulaSize"]).ValueList.ValueListItems.Add(TeX.FormulaSize1);
			((ComboBoxTool)this.toolbarsManager.Tools["FormulaSize"]).ValueList.ValueListItems.Add(TeX.FormulaSize2);
			((ComboBoxTool)this.toolbarsManager.Tools["FormulaSize"]).ValueList.ValueListItems.Add(TeX.FormulaSize3);
			((ComboBoxTool)this.toolbarsManager.Tools["FormulaSize"]).ValueList.ValueListItems.Add(TeX.FormulaSize4);
			((ComboBoxTool)this.toolbarsManager.Tools["FormulaSize"]).ValueList.ValueListItems.Add(TeX.FormulaSize5);
			((ComboBoxTool)this.toolbarsManager.Tools["FormulaSize"]).SelectedIndex = 2;
			this.toolbarsManager.Tools["FormulaSize"].SharedProps.ToolTipText = ZenlaNia.Resources.Tools.MathEditorForm_FormulaSize_ToolTipText;

			this.helpBox.ShowHelp(HelpContext.MathEditorGeneral);

			//Disable preview word processor for SetFocus()
			NativeMethods.EnableWindow(this.previewWordProcessor.Handle, false);

			base.OnLoad(e);
		}

		#region Constructors
		internal MathEditorForm(ProjectShell projectShell) : base(projectShell)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		} 
		#endregion

		#region Properties

		public string Rtf
		{
			get
			{
				return _formulaRtf;
			}

			set
			{
				string s = LaTeXFormula.AnalysePictureData(value);
				if (s.Length > 0)
				{
					this.formulaTextEditor.Text = s;
					CreatePreview();
				}
			}
		}
		#endregion

		#region EventHandlers
		private void acceptButton_Click(object sender, EventArgs e)
		{
			Image img = LaTeXFormula.Create(this.formulaTextEditor.Text, ((ComboBoxTool)this.toolbarsManager.Tools["FormulaSize"]).SelectedItem.ToString());
			if (img != null)
			{
				using (Graphics g = CreateGraphics())
				{
					this._formulaRtf = LaTeXFormula.ConvertImageToRtf(img, this.formulaTextEditor.Text, g);
				}
			}
			this.DialogResult = DialogResult.OK;
		} 
		#endregion

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			this.helpBox.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		private static Bitmap CreateImage(string sImageText)
		{
			return MathEditorForm.CreateImage(sImageText, string.Empty);
		}

		private static Bitmap CreateImage(string sImageText, string sFileName)
		{
			try
			{
				if (sImageText.Length == 0)
					return null;
				Bitmap b = new Bitmap(1, 1);
				int sX = 0;
				int sY = 0;

				Graphics ig = Graphics.FromImage(b);
				sX = (int)ig.MeasureString(sImageText, Environment.DefaultFont).Width;
				sY = (int)ig.MeasureString(sImageText, Environment.DefaultFont).Height;

				b = new Bitmap(b, new Size(sX, sY));
				ig = Graphics.FromImage(b);
				ig.Clear(Color.Transparent);
				ig.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				ig.DrawString(sImageText, Environment.DefaultFont, new SolidBrush(Color.Black), 0, 0);
				ig.Flush();
				return b;
			}
			catch (Exception exc)
			{
				Log.Warning(exc, string.Empty, exc.Message, null);
				return null;
			}
		}

		private void CreatePreview()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				this.previewWordProcessor.Text = string.Empty;
				string formula = this.formulaTextEditor.Text;
				if (formula.Trim().Length > 0 && formula.ToLowerInvariant() != @"\left" && formula.ToLowerInvariant() != @"\left[")
				{
					Image img = LaTeXFormula.Create(formula, ((ComboBoxTool)this.toolbarsManager.Tools["FormulaSize"]).SelectedItem.ToString());
					if (img != null)
					{
						string rtf = string.Empty;
						using (Graphics g = CreateGraphics())
						{
							rtf = LaTeXFormula.ConvertImageToRtf(img, this.formulaTextEditor.Text, g);
						}
						if (rtf.Length > 0)
						{
							Clipboard2.SetText(rtf, TextDataFormat.Rtf);
							this.previewWordProcessor.ReadOnlyMode = false;
							this.previewWordProcessor.PasteRtf();
							this.previewWordProcessor.ReadOnlyMode = true;
							this.previewWordProcessor.Selection.Start = 0;
						}
					}
				}
			}
			catch (Exception exc)
			{
				Log.Warning(exc, string.Empty, exc.Message, null);
			}
			finally
			{
				Refresh();
				Cursor = Cursors.Default;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitSymbolTools()
		{
			#region SymbolsGreek1
			this.InitTextImageTool(TeX.GreekCapitalAlpha, "A", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalBeta, "B", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalGamma, @"\Gamma", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalDelta, @"\Delta", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalEpsilon, "E", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalZeta, "Z", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalEta, "H", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalTheta, @"\Theta", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalIota, "I", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalKappa, "K", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalLambda, @"\Lambda", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalMu, "M", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalNu, "N", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalXi, @"\Xi", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalOmicron, "O", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalPi, @"\Pi", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalRho, "P", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalSigma, @"\Sigma", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalTau, "T", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalUpsilon, @"\Upsilon", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalPhi, @"\Phi", "SymbolsGreek1");
			this.InitTextImageTool(TeX.GreekCapitalChi, "X", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalPsi, @"\Psi", "SymbolsGreek1");
			this.InitTeXImageTool(TeX.GreekCapitalOmega, @"\Omega", "SymbolsGreek1");
			#endregion

			#region SymbolsGreek2
			this.InitTeXImageTool(TeX.GreekSmallAlpha, @"\alpha", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallBeta, @"\beta", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallGamma, @"\gamma", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallDelta, @"\delta", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallEpsilon, @"\epsilon", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallZeta, @"\zeta", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallEta, @"\eta", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallIota, @"\iota", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallKappa, @"\kappa", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallLambda, @"\lambda", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallMu, @"\mu", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallNu, @"\nu", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallXi, @"\xi", "SymbolsGreek2");
			this.InitTextImageTool(TeX.GreekSmallOmicron, "o", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallPi, @"\pi", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallRho, @"\rho", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallSigma, @"\sigma", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallTau, @"\tau", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallUpsilon, @"\upsilon", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallPhi, @"\phi", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallChi, @"\chi", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallPsi, @"\psi", "SymbolsGreek2");
			this.InitTeXImageTool(TeX.GreekSmallOmega, @"\omega", "SymbolsGreek2");
			#endregion

			#region SymbolsOperators1
			this.InitTeXImageTool(TeX.Sum, @"\sum", "SymbolsOperators1");
			this.InitTeXImageTool(TeX.Prod, @"\prod", "SymbolsOperators1");
			this.InitTeXImageTool(TeX.Coprod, @"\coprod", "SymbolsOperators1");
			this.InitTeXImageTool(TeX.Int, @"\int", "SymbolsOperators1");
			this.InitTeXImageTool(TeX.Oint, @"\oint", "SymbolsOperators1");
			this.InitTeXImageTool(TeX.Bigcap, @"\bigcap", "SymbolsOperators1");
			this.InitTeXImageTool(TeX.Bigcup, @"\bigcup", "SymbolsOperators1");
			this.InitTeXImageTool(TeX.Bigvee, @"\bigvee", "SymbolsOperators1");
			this.InitTeXImageTool(TeX.Bigwedge, @"\bigwedge", "SymbolsOperators1");
			#endregion

			#region SymbolsOperators2
			this.InitTeXImageTool(TeX.Pm, @"\pm", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Mp, @"\mp", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Setminus, @"\setminus", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Cdot, @"\cdot", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Times, @"\times", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Ast, @"\ast", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Star, @"\star", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Cap, @"\cap", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Cup, @"\cup", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Uplus, @"\uplus", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Sqcap, @"\sqcap", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Sqcup, @"\sqcup", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Triangleleft, @"\triangleleft", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Triangleright, @"\triangleright", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Vee, @"\vee", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Wedge, @"\wedge", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Oplus, @"\oplus", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Ominus, @"\ominus", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Otimes, @"\otimes", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Oslash, @"\oslash", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Diamond, @"\diamond", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Circ, @"\circ", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Bullet, @"\bullet", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Div, @"\div", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Lhd, @"\lhd", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Wr, @"\wr", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Bigcirc, @"\bigcirc", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Bigtriangleup, @"\bigtriangleup", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Bigtriangledown, @"\bigtriangledown", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Rhd, @"\rhd", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Dagger, @"\dagger", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Ddagger, @"\ddagger", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Unlhd, @"\unlhd", "SymbolsOperators2");
			this.InitTeXImageTool(TeX.Unrhd, @"\unrhd", "SymbolsOperators2");
			#endregion

			#region SymbolsOther
			this.InitTeXImageTool(TeX.Aleph, @"\aleph", "SymbolsOther");
			this.InitTeXImageTool(TeX.Hbar, @"\hbar", "SymbolsOther");
			this.InitTeXImageTool(TeX.Imath, @"\imath", "SymbolsOther");
			this.InitTeXImageTool(TeX.Jmath, @"\jmath", "SymbolsOther");
			this.InitTeXImageTool(TeX.Ell, @"\ell", "SymbolsOther");
			this.InitTeXImageTool(TeX.Wp, @"\wp", "SymbolsOther");
			this.InitImageTool(TeX.Re, @"\Re", "SymbolsOther");
			this.InitImageTool(TeX.Im, @"\Im", "SymbolsOther");
			this.InitTeXImageTool(TeX.Partial, @"\partial", "SymbolsOther");
			this.InitTeXImageTool(TeX.Infty, @"\infty", "SymbolsOther");
			this.InitTeXImageTool(TeX.Box, @"\Box", "SymbolsOther");
			this.InitTeXImageTool(TeX.Emptyset, @"\emptyset", "SymbolsOther");
			this.InitTeXImageTool(TeX.Nabla, @"\nabla", "SymbolsOther");
			this.InitTeXImageTool(TeX.Surd, @"\surd", "SymbolsOther");
			this.InitTeXImageTool(TeX.Top, @"\top", "SymbolsOther");
			this.InitTeXImageTool(TeX.Bot, @"\bot", "SymbolsOther");
			this.InitTeXImageTool(TeX.Parallel, @"\|", "SymbolsOther");
			this.InitTeXImageTool(TeX.Angle, @"\angle", "SymbolsOther");
			this.InitTeXImageTool(TeX.Triangle, @"\triangle", "SymbolsOther");
			this.InitTeXImageTool(TeX.Backslash, @"\backslash", "SymbolsOther");
			this.InitTeXImageTool(TeX.Forall, @"\forall", "SymbolsOther");
			this.InitTeXImageTool(TeX.Exists, @"\exists", "SymbolsOther");
			this.InitTeXImageTool(TeX.Neg, @"\neg", "SymbolsOther");
			this.InitTeXImageTool(TeX.Sharp, @"\sharp", "SymbolsOther");
			this.InitTeXImageTool(TeX.Clubsuit, @"\clubsuit", "SymbolsOther");
			this.InitTeXImageTool(TeX.Diamondsuit, @"\diamondsuit", "SymbolsOther");
			this.InitTeXImageTool(TeX.Heartsuit, @"\heartsuit", "SymbolsOther");
			this.InitTeXImageTool(TeX.Spadesuit, @"\spadesuit", "SymbolsOther");
			#endregion

			#region SymbolsRel1
			this.InitTeXImageTool(TeX.Leq, @"\leq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Prec, @"\prec", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Preceq, @"\preceq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Ll, @"\ll", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Subset, @"\subset", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Subseteq, @"\subseteq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Sqsubseteq, @"\sqsubseteq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.In, @"\in", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Vdash, @"\vdash", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Smile, @"\smile", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Frown, @"\frown", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Sqsubset, @"\sqsubset", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Geq, @"\geq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Succ, @"\succ", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Succeq, @"\succeq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Gg, @"\gg", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Supset, @"\supset", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Supseteq, @"\supseteq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Sqsupseteq, @"\sqsupseteq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Ni, @"\ni", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Dashv, @"\dashv", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Mid, @"\mid", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Parallel, @"\parallel", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Sqsupset, @"\sqsupset", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Equiv, @"\equiv", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Sim, @"\sim", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Simeq, @"\simeq", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Asymp, @"\asymp", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Approx, @"\approx", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Cong, @"\cong", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Bowtie, @"\bowtie", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Propto, @"\propto", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Models, @"\models", "SymbolsRel1");
			this.InitTeXImageTool(TeX.Doteq, @"\doteq", "SymbolsRel1");
			#endregion

			#region SymbolsRel2
			this.InitTeXImageTool(TeX.Not1, @"\not<", "SymbolsRel2");
			this.InitTeXImageTool(TeX.Not2, @"\not>", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotLeq, @"\not\leq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotGeq, @"\not\geq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotPrec, @"\not\prec", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotPreceq, @"\not\preceq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSubset, @"\not\subset", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSubseteq, @"\not\subseteq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSqsubseteq, @"\not\sqsubseteq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSucc, @"\not\succ", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSucceq, @"\not\succeq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSupset, @"\not\supset", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSupseteq, @"\not\supseteq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSqsupseteq, @"\not\sqsupseteq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.Not3, @"\not=", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotEquiv, @"\not\equiv", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSim, @"\not\sim", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotSimeq, @"\not\simeq", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotApprox, @"\not\approx", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotCong, @"\not\cong", "SymbolsRel2");
			this.InitTeXImageTool(TeX.NotAsymp, @"\not\asymp", "SymbolsRel2");
			#endregion

			#region SymbolsArrows
			this.InitTeXImageTool(TeX.Leftarrow, @"\leftarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Leftarrow2, @"\Leftarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Rightarrow, @"\rightarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Rightarrow2, @"\Rightarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Leftrightarrow, @"\leftrightarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Leftrightarrow2, @"\Leftrightarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Mapsto, @"\mapsto", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Hookleftarrow, @"\hookleftarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Leftharpoonup, @"\leftharpoonup", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Leftharpoondown, @"\leftharpoondown", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Rightleftharpoons, @"\rightleftharpoons", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Hookrightarrow, @"\hookrightarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Rightharpoonup, @"\rightharpoonup", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Rightharpoondown, @"\rightharpoondown", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Leadsto, @"\leadsto", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Uparrow, @"\uparrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Uparrow2, @"\Uparrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Downarrow, @"\downarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Downarrow2, @"\Downarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Updownarrow, @"\updownarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Updownarrow2, @"\Updownarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Nearrow, @"\nearrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Searrow, @"\searrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Swarrow, @"\swarrow", "SymbolsArrows");
			this.InitTeXImageTool(TeX.Nwarrow, @"\nwarrow", "SymbolsArrows");
			#endregion

			#region SymbolsLimitation
			this.InitTeXImageTool(TeX.Braces1, @"\left(x\right)", "SymbolsLimitation");
			this.InitTeXImageTool(TeX.Braces2, @"\left[x\right]", "SymbolsLimitation");
			this.InitTeXImageTool(TeX.Braces3, @"\left\{x\right\}", "SymbolsLimitation");
			this.InitTeXImageTool(TeX.Braces4, @"\left〈x\right〉", "SymbolsLimitation");
			this.InitTeXImageTool(TeX.Braces5, @"\left|x\right|", "SymbolsLimitation");
			this.InitTeXImageTool(TeX.Braces6, @"\left\|x\right\|", "SymbolsLimitation");
			this.InitTeXImageTool(TeX.Braces7, @"\y=\left\{\text{this\\that}\right.", "SymbolsLimitation");
			this.InitTeXImageTool(TeX.Braces8, @"\left.\text{Text1\\Text2}\right\}=y", "SymbolsLimitation");
			#endregion

			#region SymbolsDots
			this.InitTeXImageTool(TeX.DotsV, @"\vdots", "SymbolsDots");
			this.InitTeXImageTool(TeX.DotsC, @"\cdots", "SymbolsDots");
			this.InitTeXImageTool(TeX.DotsD, @"\ddots", "SymbolsDots");
			this.InitTeXImageTool(TeX.DotsL, @"\ldots", "SymbolsDots");
			#endregion

			#region Accents
			this.InitTeXImageTool(TeX.Accents1, @"\vec{a}", "Accents");
			this.InitTeXImageTool(TeX.Accents2, @"\dot{n}", "Accents");
			this.InitTeXImageTool(TeX.Accents3, @"\ddot{a}", "Accents");
			this.InitTeXImageTool(TeX.Accents4, @"\bar{a}", "Accents");
			this.InitTeXImageTool(TeX.Accents5, @"\grave{a}", "Accents");
			this.InitTeXImageTool(TeX.Accents6, @"\acute{a}", "Accents");
			this.InitTeXImageTool(TeX.Accents7, @"\hat{a}", "Accents");
			this.InitTeXImageTool(TeX.Accents8, @"\breve{e}", "Accents");
			this.InitTeXImageTool(TeX.Accents9, @"\tilde{a}", "Accents");
			this.InitTeXImageTool(TeX.Accents10, @"\check{e}", "Accents");
			#endregion

			#region Functions1
			this.InitTextTool(TeX.Sin, @"\sin", "Functions1");
			this.InitTextTool(TeX.Cos, @"\cos", "Functions1");
			this.InitTextTool(TeX.Tan, @"\tan", "Functions1");
			this.InitTextTool(TeX.Cot, @"\cot", "Functions1");
			this.InitTextTool(TeX.Sec, @"\sec", "Functions1");
			this.InitTextTool(TeX.Csc, @"\csc", "Functions1");
			this.InitTextTool(TeX.Arcsin, @"\arcsin", "Functions1");
			this.InitTextTool(TeX.Arccos, @"\arccos", "Functions1");
			this.InitTextTool(TeX.Arccot, @"\arccot", "Functions1");
			this.InitTextTool(TeX.Arcsec, @"\arcsec", "Functions1");
			this.InitTextTool(TeX.Arccsc, @"\arccsc", "Functions1");
			#endregion

			#region Functions2
			this.InitTextTool(TeX.Sinh, @"\sinh", "Functions2");
			this.InitTextTool(TeX.Cosh, @"\cosh", "Functions2");
			this.InitTextTool(TeX.Tanh, @"\tanh", "Functions2");
			this.InitTextTool(TeX.Coth, @"\coth", "Functions2");
			#endregion

			#region Functions3
			this.InitTextTool(TeX.Arg, @"\arg", "Functions3");
			this.InitTextTool(TeX.Deg, @"\deg", "Functions3");
			this.InitTextTool(TeX.Det, @"\det", "Functions3");
			this.InitTextTool(TeX.Dim, @"\dim", "Functions3");
			this.InitTextTool(TeX.Exp, @"\exp", "Functions3");
			this.InitTextTool(TeX.Lg, @"\lg", "Functions3");
			this.InitTextTool(TeX.Ln, @"\ln", "Functions3");
			this.InitTextTool(TeX.Log, @"\log", "Functions3");
			this.InitTextTool(TeX.Max, @"\max", "Functions3");
			this.InitTextTool(TeX.Min, @"\min", "Functions3");
			this.InitTextTool(TeX.Mod, @"\mod", "Functions3");
			this.InitTextTool(TeX.Gcd, @"\gcd", "Functions3");
			this.InitTextTool(TeX.Hom, @"\hom", "Functions3");
			this.InitTextTool(TeX.Inf, @"\inf", "Functions3");
			this.InitTextTool(TeX.Ker, @"\ker", "Functions3");
			this.InitTextTool(TeX.Lim, @"\lim", "Functions3");
			this.InitTextTool(TeX.Liminf, @"\liminf", "Functions3");
			this.InitTextTool(TeX.Limsup, @"\limsup", "Functions3");
			this.InitTextTool(TeX.Pr, @"\pr", "Functions3");
			this.InitTextTool(TeX.Sup, @"\sup", "Functions3");
			#endregion

			#region Scripts
			this.InitImageTool(TeX.Scripts1, @"\text{A}", "Scripts");
			this.InitImageTool(TeX.Scripts2, @"\mathfrak{A}", "Scripts");
			this.InitImageTool(TeX.Scripts3, @"\mathbb{A}", "Scripts");
			this.InitImageTool(TeX.Scripts10, @"\mathcal{A}", "Scripts");
			this.InitImageTool(TeX.Scripts4, @"\mathbf{A}", "Scripts");
			this.InitImageTool(TeX.Scripts5, @"\mathit{A}", "Scripts");
			this.InitImageTool(TeX.Scripts6, @"\mathrm{A}", "Scripts");
			#endregion

			#region TemplatesSmallUpperCase
			this.InitTextTool(TeX.SmallUpperCase1, @"x^y", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase2, @"x_y", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase3, @"x_y^z", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase4, "{x_y}^z\n{a^b}_c", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase5, @"x^\prime", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase6, @"\sum_{x=y}^z k", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase7, @"\sum_{x=y,\atop a=b} k", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase8, @"\prod_{a=b}^c y_z", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase13, @"\bigcup_{\lambda\in\Lambda} A_\lambda", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase14, @"\bigcap_{\lambda\in\Lambda} A_\lambda", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase15, @"\lim_{n \to \infty}x_n", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase16, @"\mathrm{e}^{- \alpha \cdot x^2} ", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase20, @"A^\dagger", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase22, @"\underset{x}{y} ", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase23, @"\overset{x}{y} ", "TemplatesSmallUpperCase");
			this.InitTextTool(TeX.SmallUpperCase24, @"\rightarrow\x", "TemplatesSmallUpperCase");
			#endregion

			#region TemplatesOverUnderTerm
			this.InitTextTool(TeX.OverUnderTerm1, @"\overline {ABC}", "TemplatesOverUnderTerm");
			this.InitTextTool(TeX.OverUnderTerm2, @"\underline {ABC}", "TemplatesOverUnderTerm");
			this.InitTextTool(TeX.OverUnderTerm5, @"\widehat {ABC}", "TemplatesOverUnderTerm");
			this.InitTextTool(TeX.OverUnderTerm6, @"\overbrace {ABC}", "TemplatesOverUnderTerm");
			this.InitTextTool(TeX.OverUnderTerm7, @"\underbrace {ABC}", "TemplatesOverUnderTerm");
			#endregion

			#region TemplatesLogicQuant
			this.InitTextTool(TeX.LogicQuat1, @"\forall x \, A(x)", "TemplatesLogicQuant");
			this.InitTextTool(TeX.LogicQuat2, @"\exists x \, A(x)", "TemplatesLogicQuant");
			#endregion

			#region TemplatesFractions
			this.InitTextTool(TeX.Fraction1, @"\frac{x}{y}", "TemplatesFractions");
			this.InitTextTool(TeX.Fraction2, @"n \choose k", "TemplatesFractions");
			#endregion

			#region TemplatesIntegral
			this.InitTextTool(TeX.SmallUpperCase17, @"\int\limits_{-N}^{N} \mathrm{e}^x\, \mathrm{d}x", "TemplatesIntegral");
			this.InitTextTool(TeX.SmallUpperCase18, @"\iint_a^b \iint_a^b", "TemplatesIntegral");
			this.InitTextTool(TeX.SmallUpperCase19, @"\oint_c", "TemplatesIntegral");
			#endregion

			#region TemplatesSqrt
			this.InitTextTool(TeX.SmallUpperCase9, @"\sqrt{a}", "TemplatesSqrt");
			this.InitTextTool(TeX.SmallUpperCase10, @"\sqrt[y]{z}", "TemplatesSqrt");
			this.InitTextTool(TeX.SmallUpperCase11, @"\sqrt[2]{z}", "TemplatesSqrt");
			this.InitTextTool(TeX.SmallUpperCase12, @"\sqrt[3]{z}", "TemplatesSqrt");
			#endregion

			#region TemplatesMatrix1
			this.InitTextTool(TeX.Matrix16, @"\begin{matrix} x & y \end{matrix}", "TemplatesMatrix1");
			this.InitTextTool(TeX.Matrix17, @"\begin{matrix} x \\ y \end{matrix}", "TemplatesMatrix1");
			this.InitTextTool(TeX.Matrix18, @"\begin{matrix} x & y & z\end{matrix}", "TemplatesMatrix1");
			this.InitTextTool(TeX.Matrix19, @"\begin{matrix} x \\ y \\ z \end{matrix}", "TemplatesMatrix1");
			this.InitTextTool(TeX.Matrix20, @"\begin{matrix} x & y \\ a & b \end{matrix}", "TemplatesMatrix1");
			#endregion

			#region TemplatesMatrix2
			this.InitTeXImageTool(TeX.MatrixDots3, @"{\vdots}", "TemplatesMatrix2");
			this.InitTeXImageTool(TeX.MatrixDots1, @"{\cdots}", "TemplatesMatrix2");
			this.InitTeXImageTool(TeX.MatrixDots4, @"{\ddots}", "TemplatesMatrix2");
			this.InitTeXImageTool(TeX.MatrixDots2, @"{\ldots}", "TemplatesMatrix2");
			#endregion

			#region TemplatesMatrix3
			this.InitTextTool(TeX.Matrix21, @"\begin{matrix} 1 & 0 \\ 0 & 1 \end{matrix}", "TemplatesMatrix3");
			this.InitTextTool(TeX.Matrix22, @"\begin{matrix} 1 & 0 & 0\\0 & 1 & 0\\0 & 0 & 1\end{matrix}", "TemplatesMatrix3");
			#endregion

			#region TemplatesMatrix4
			this.InitTextTool(TeX.Matrix1, @"\begin{Bmatrix} x & y \end{Bmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix2, @"\begin{Bmatrix} x \\ y \end{Bmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix3, @"\begin{Bmatrix} x & y & z\end{Bmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix4, @"\begin{Bmatrix} x \\ y \\ z \end{Bmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix5, @"\begin{Bmatrix} x & y \\ a & b \end{Bmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix6, @"\begin{vmatrix} x & y \end{vmatrix}", "TemplatesMatrix4", true);
			this.InitTextTool(TeX.Matrix7, @"\begin{vmatrix} x \\ y \end{vmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix8, @"\begin{vmatrix} x & y & z\end{vmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix9, @"\begin{vmatrix} x \\ y \\ z \end{vmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix10, @"\begin{vmatrix} x & y \\ a & b \end{vmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix11, @"\begin{Vmatrix} x & y \end{Vmatrix}", "TemplatesMatrix4", true);
			this.InitTextTool(TeX.Matrix12, @"\begin{Vmatrix} x \\ y \end{Vmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix13, @"\begin{Vmatrix} x & y & z\end{Vmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix14, @"\begin{Vmatrix} x \\ y \\ z \end{Vmatrix}", "TemplatesMatrix4");
			this.InitTextTool(TeX.Matrix15, @"\begin{Vmatrix} x & y \\ a & b \end{Vmatrix}", "TemplatesMatrix4");
			#endregion

			#region TemplatesEquations
			this.InitTextTool(TeX.Equation1, @"n=\left\{n/2\text{    wenn n gerade} \\3n+1\text{  wenn n ungerade}\right." , "TemplatesEquation");
			this.InitTextTool(TeX.Equation2, @"\Large\left.\begin{eqnarray}    x+y+z&=&3\\2y&=&x+z\\2x+y&=&z\end{eqnarray}\right\}", "TemplatesEquation");
			#endregion

			#region TemplatesSpaces
			this.InitTextTool(TeX.Spaces1, @"a \qquad b", "TemplatesSpaces");
			this.InitTextTool(TeX.Spaces2, @"a \quad b", "TemplatesSpaces");
			this.InitTextTool(TeX.Spaces3, @"a\ b", "TemplatesSpaces");
			this.InitTextTool(TeX.Spaces4, @"a\;b", "TemplatesSpaces");
			this.InitTextTool(TeX.Spaces5, @"a\,b", "TemplatesSpaces");
			this.InitTextTool(TeX.Spaces6, @"ab", "TemplatesSpaces");
			this.InitTextTool(TeX.Spaces7, @"a\!b", "TemplatesSpaces");
			#endregion

			#region Formula
			this.InitTextTool(TeX.Formula1, @"\left(x + a \right)^n=\sum_{k=0}^n {n \choose k}x^ka^{n-k}", "Formula");
			this.InitTextTool(TeX.Formula2, @"f\left(x\right) \ = \ a_0 \ + \ \sum_{n=1}^\infty \left(a_n \ \cos \ \frac{n\Pi x}{L} \ + \ b_n \ \sin \ \frac{n\Pi x}{L}\right)", "Formula");
			this.InitTextTool(TeX.Formula3, @"A \ = \ \Pi r^2", "Formula");
			this.InitTextTool(TeX.Formula4, @"x \ = \ \frac{-b \pm \sqrt{b^2-4ac}}{2a}", "Formula");
			this.InitTextTool(TeX.Formula5, @"a^2 \ + \ b^2 \ = \ c^2", "Formula");
			this.InitTextTool(TeX.Formula6, @"\sin \ \alpha \ \pm \ \sin \ \beta = 2 \ \sin \ \frac{1}{2} \left( \alpha \ \pm \ \beta \right) \ \cos \ \frac{1}{2} \left( \alpha \ \mp \beta \right)", "Formula");
			this.InitTextTool(TeX.Formula7, @"\cos \ \alpha \ + \cos \ \beta \ = \ 2 \ \cos \ \frac{1}{2} \left(\alpha \ + \ \beta \right) \ \cos \ \frac{1}{2} \ \left( \alpha \ - \ \beta\right)", "Formula");
			#endregion
		}

		private ButtonTool InitTextImageTool(string name, string tag, string popupToolName)
		{
			_formulaEditorPopupHelpers.Add(tag, name.Replace("&", string.Empty));
			PopupMenuTool popupMenuTool = (PopupMenuTool)this.toolbarsManager.Tools[popupToolName];
			ButtonTool addTool = new ButtonTool(Guid.NewGuid().ToString());
			addTool.SharedProps.Caption = name;
			addTool.SharedProps.CustomizerCaption = name;
			addTool.Tag = tag;
			addTool.SharedProps.AppearancesSmall.Appearance.Image = CreateImage(tag);
			this.toolbarsManager.Tools.Add(addTool);
			popupMenuTool.Tools.AddRange(new ToolBase[] { addTool });
			return addTool;
		}

		private ButtonTool InitTeXImageTool(string name, string tag, string popupToolName)
		{
			_formulaEditorPopupHelpers.Add(tag, name.Replace("&", string.Empty));
			PopupMenuTool popupMenuTool = (PopupMenuTool)this.toolbarsManager.Tools[popupToolName];
			ButtonTool addTool = new ButtonTool(Guid.NewGuid().ToString());
			addTool.SharedProps.Caption = name;
			addTool.SharedProps.CustomizerCaption = name;
			addTool.Tag = tag;
			addTool.SharedProps.AppearancesSmall.Appearance.Image = CreateImage(MathTeXEncoding.ConvertFromUnicodeToMathTeX(tag), name);
			this.toolbarsManager.Tools.Add(addTool);
			popupMenuTool.Tools.AddRange(new ToolBase[] { addTool });
			return addTool;
		}

		private ButtonTool InitImageTool(string name, string tag, string popupToolName)
		{
			_formulaEditorPopupHelpers.Add(tag, name.Replace("&", string.Empty));
			PopupMenuTool popupMenuTool = (PopupMenuTool)this.toolbarsManager.Tools[popupToolName];
			ButtonTool addTool = new ButtonTool(Guid.NewGuid().ToString());
			addTool.SharedProps.Caption = name;
			addTool.SharedProps.CustomizerCaption = name;
			addTool.Tag = tag;
			addTool.SharedProps.AppearancesSmall.Appearance.Image = LaTeXFormula.Create("{" + tag + "}", TeX.FormulaSize3);
			this.toolbarsManager.Tools.Add(addTool);
			popupMenuTool.Tools.AddRange(new ToolBase[] { addTool });
			return addTool;
		}

		private ButtonTool InitTextTool(string name, string tag, string popupToolName, bool firstInGroup)
		{
			_formulaEditorPopupHelpers.Add(tag, name.Replace("&", string.Empty));
			PopupMenuTool popupMenuTool = (PopupMenuTool)this.toolbarsManager.Tools[popupToolName];
			ButtonTool addTool = new ButtonTool(Guid.NewGuid().ToString());
			addTool.SharedProps.Caption = name;
			addTool.SharedProps.Category = popupToolName;
			addTool.SharedProps.CustomizerCaption = name;
			addTool.Tag = tag;
			this.toolbarsManager.Tools.Add(addTool);
			popupMenuTool.Tools.AddRange(new ToolBase[] { addTool });
			popupMenuTool.Tools[addTool.Key].InstanceProps.IsFirstInGroup = firstInGroup;
			return addTool;
		}

		private ButtonTool InitTextTool(string name, string tag, string popupToolName)
		{
			return InitTextTool(name, tag, popupToolName, false);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, this.formulaLabel, this.previewButton, this.cancelledButton, this.acceptButton);
			base.Localize();
		}

		#region Overrides
		protected override void UpdateGui()
		{
			this.previewButton.Enabled = this.formulaTextEditor.Text.Trim().Length > 0;
			this.acceptButton.Enabled = this.formulaTextEditor.Text.Trim().Length > 0;

			this.toolbarsManager.Tools["Cut"].SharedProps.Enabled = this.formulaTextEditor.CanCut;
			this.toolbarsManager.Tools["Paste"].SharedProps.Enabled = this.formulaTextEditor.CanPaste();
			this.toolbarsManager.Tools["Copy"].SharedProps.Enabled = this.formulaTextEditor.CanCopy;

			base.UpdateGui();
		}

		protected override void UpdateToolbars()
		{
			this.toolbarsManager.EventManager.AllEventsEnabled = false;
			((StateButtonTool)this.toolbarsManager.Tools["EditAutoComplete"]).Checked = this.formulaTextEditor.DroppedDown;
			this.toolbarsManager.EventManager.AllEventsEnabled = true;
			base.UpdateToolbars();
		}

		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				this.AcceptButton = null;

				if (this.toolbarsManager.Tools[key].Tag != null)
				{
					if (this.formulaTextEditor.SelectionStart != -1)
					{
						int pos = this.formulaTextEditor.SelectionStart;
					}
					string t = this.toolbarsManager.Tools[key].Tag.ToString();

					this.formulaTextEditor.SelectedText = t;
				}
				else
				{
					switch (key)
					{
						#region Edit
						case "EditAutoComplete":
							if (this.formulaTextEditor.DroppedDown == true)
							{
								this.formulaTextEditor.DroppedDown = false;
								this.formulaTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.AutoCompleteDown;
							}
							else
							{
								this.formulaTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.AutoCompleteDropDown;
								this.formulaTextEditor.DroppedDown = true;
							}
							break;
						case "Paste":
							this.formulaTextEditor.Paste();
							break;
						case "Cut":
							this.formulaTextEditor.Cut();
							break;
						case "Copy":
							this.formulaTextEditor.Copy();
							break;
						#endregion

						#region File
						case "FileExit":
							this.Close();
							break;
						#endregion

						#region Help
						case "HelpLiveUpdate":
							Program.CheckForCitaviUpdate(this, true, false);
							break;
						case "HelpCitaviManual":
						case "HelpCitaviManualShort":
							OnlineLinks.ShowCitaviOnlineManual(this);
							break;
						case "HelpInfo":
							ProjectShell.ShowAboutDialog(this);
							break;
						case "HelpLicense":
							ProjectShell.ShowLicenseDialog(this);
							break;
						case "HelpCitaviOnlineSupport":
						case "HelpCitaviOnlineSupportShort":
							OnlineLinks.ShowCitaviOnlineSupport(this);
							break;
						case "HelpCitaviOnlineFeedback":
							OnlineLinks.ShowCitaviOnlineFeedback(this);
							break;
						case "HelpCitaviOnlineFAQ":
						case "HelpCitaviOnlineFAQShort":
							OnlineLinks.ShowCitaviOnlineFAQ(this);
							break;
						case "HelpCitaviOnline":
							OnlineLinks.ShowCitaviOnline(this);
							break;
						case "HelpSetupUSBInstallation":
							Program.Engine.CitaviSetup.RunUSBInstallation();
							break;
						case "HelpSetupChange":
							Program.Engine.CitaviSetup.ChangeInstallation();
							break;
						case "HelpSetupRepair":
							Program.Engine.CitaviSetup.RepairInstallation();
							break;
						case "HelpBuyCitavi":
							OnlineLinks.BuyCitavi(this, true);
							break;
						#endregion

						default:
							this.HandlePerformCommandException(null, key, tool, listToolItem);
							break;
					}
					base.PerformCommand(key, tool, listToolItem, tag);
				}
			}
			catch (Exception exc)
			{
				this.HandlePerformCommandException(exc, key, tool, listToolItem);
			}
		} 
		#endregion

		private void toolbarsManager_ToolValueChanged(object sender, ToolEventArgs e)
		{
			try
			{
				if (e.Tool.Key == "FormulaSize")
				{
					this.CreatePreview();
				}
			}
			catch (Exception exc)
			{
				Log.Warning(exc, string.Empty, exc.Message, null);
			}
		}

		private void formulaTextEditor_AutoCompleting(object sender, AutoCompletingEventArgs e)
		{
			try
			{
				ComboBoxHelper h = e.SelectedItem as ComboBoxHelper;
				if (h != null)
				{
					string s = h.Value.ToString();

					e.Text = h.Value.ToString();
					Match m = ParameterRegex.Match(s);

					if (m.Success)
					{
						e.SelectionStart = m.Groups[1].Index;
						e.SelectionLength = m.Groups[1].Length;
					}
				}
			}
			catch (Exception exc)
			{
				Log.Warning(exc, string.Empty, exc.Message, null);
			}
		}

		private void formulaTextEditor_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Tab:
					if (e.Modifiers == Keys.Shift)
					{
						Match lastMatch = null;

						if (this.formulaTextEditor.SelectionStart != 0)
						{
							MatchCollection mc = ParameterRegex.Matches(this.formulaTextEditor.Text);
							foreach (Match m in mc)
							{
								if (m.Groups[1].Index + m.Groups[1].Length >= this.formulaTextEditor.SelectionStart)
								{
									break;
								}
								lastMatch = m;
							}
						}
						if (lastMatch == null)
						{
							this.cancelledButton.Select();
						}
						else
						{
							this.formulaTextEditor.Select(lastMatch.Groups[1].Index, lastMatch.Groups[1].Length);
						}
					}
					else
					{
						Match m = ParameterRegex.Match(this.formulaTextEditor.Text, this.formulaTextEditor.SelectionStart);
						if (m.Success)
						{
							this.formulaTextEditor.Select(m.Groups[1].Index, m.Groups[1].Length);
						}
						else
						{
							this.previewButton.Select();
						}
					}
					break;
				case Keys.Enter:
					if (ModifierKeys != Keys.Shift)
					{
						if (AcceptButton == this.acceptButton)
						{
							this.acceptButton_Click(this.acceptButton, EventArgs.Empty);
						}
						else
						{
							this.CreatePreview();
							this.AcceptButton = this.acceptButton;
						}
						e.Handled = true;
					}
					break;
				default:
					this.AcceptButton = null;
					break;
			}
		}

		private void formulaTextEditor_KeyPress(object sender, KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
				case '\t':
					e.Handled = true;
					break;
			}
		}

		private void previewButton_Click(object sender, EventArgs e)
		{
			this.CreatePreview();
		}

		#region Vom Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode muß nicht mit dem Code-Editor geändert werden.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFile = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolEdit = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbols = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Symbols");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFunctions = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Functions");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolAccents = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Accents");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolScripts = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Scripts");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplates = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Templates");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolInsertFormula = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Formula");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolHelp = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar2");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCutStandard = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopyStandard = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPasteStandard = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxToolFormulaSize = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("FormulaSize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolEditAutoComplete = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditAutoComplete", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExit = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPaste = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAbortDownload = new Infragistics.Win.UltraWinToolbars.ButtonTool("CancelDownload");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFile2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExit2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolEdit2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCut2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopy2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPaste2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolAutoComplete = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditAutoComplete", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbols2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Symbols");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsGreek = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsGreek");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsOperators1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsOperators1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsOperators2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsOperators2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsRel1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsRel1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsRel2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsRel2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsArrows = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsArrows");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsLimitation = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsLimitation");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsDots = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsDots");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsOtter = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsOther");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsGreek2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsGreek");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsGreek1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsGreek1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsGreek3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsGreek2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsOper1a = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsOther");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsGreek1a = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsGreek1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsGreek3a = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsGreek2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsOperators1a = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsOperators1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsOperators2a = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsOperators2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbRel1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsRel1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbRel2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsRel2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsArrows2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsArrows");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsLimitation2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsLimitation");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsDots1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsDots");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSymbolsOof = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SymbolsTypographic");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolAccents1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Accents");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFunctions2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Functions");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFunctions21 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Functions1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFunctions22 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Functions2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFunctions23 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Functions3");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFunctions3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Functions1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFunctions4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Functions2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFunctions5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Functions3");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolScripts2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Scripts");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplates2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Templates");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesFractions = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesFractions");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesEquation = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesEquation");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesSmallUpperCase = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesSmallUpperCase");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesIntegral = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("templatesIntegral");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesLogicQuant = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesLogicQuant");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesSpaces = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesSpaces");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesOverUnderTerm = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesOverUnderTerm");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesSqrt = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesSqrt");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesSmallUpperCase1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesSmallUpperCase");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesOverUnderTerm1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesOverUnderTerm");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesLogicQuant1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesLogicQuant");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesFractions1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesFractions");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesSpaces1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesSpaces");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix3");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix4");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesEquation1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesEquation");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix1");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix2");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix3");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesMatrix14 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesMatrix4");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFormula = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Formula");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesSqrt1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TemplatesSqrt");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolTemplatesIntegral1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("templatesIntegral");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOnlineFAQ = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFAQ");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOnlineFeedback = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFeedback");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolLicense = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLicense");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolInfo = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolLiveUpdate = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLiveUpdate");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOnlineSupport = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOnline = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnline");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolManual = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviManual");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolHelp2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolManual2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviManual");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOnlineSupport2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineSupport");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOnlineFeedback2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpCitaviOnlineFeedback");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolLiveUpdate2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLiveUpdate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSetupUSBInstallation = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupUSBInstallation");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSetupRepair = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupRepair");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSetupChange = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupChange");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolBuyCitavi = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBuyCitavi");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolLicense2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLicense");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolInfo2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxToolFormulaSize2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("FormulaSize");
			Infragistics.Win.ValueList FormulaSize = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolEditAutocompleteF = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditAutoComplete", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSetupUSBInstallation2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupUSBInstallation");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSetupChange2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupChange");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSetupRepair2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSetupRepair");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolBuyCitavi2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpBuyCitavi");
			this.contentPanel = new System.Windows.Forms.Panel();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.acceptButton = new ZenlaNia.Controls.Button();
			this.previewButton = new ZenlaNia.Controls.Button();
			this.previewWordProcessor = new ZenlaNia.Controls.WordProcessor.WordProcessorControl();
			this.formulaLabel = new ZenlaNia.Controls.Label();
			this.formulaTextEditor = new ZenlaNia.Controls.TextEditor();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._MathEditorForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MathEditorForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MathEditorForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MathEditorForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.contentPanel.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.contentPanel.AutoScroll = true;
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.acceptButton);
			this.contentPanel.Controls.Add(this.previewButton);
			this.contentPanel.Controls.Add(this.previewWordProcessor);
			this.contentPanel.Controls.Add(this.formulaLabel);
			this.contentPanel.Controls.Add(this.formulaTextEditor);
			this.contentPanel.Location = new System.Drawing.Point(23, 23);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.contentPanel.Size = new System.Drawing.Size(471, 316);
			this.contentPanel.TabIndex = 0;
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(386, 293);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 2;
			this.cancelledButton.Tag = "";
			this.cancelledButton.Text = "Abbrechen";
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.acceptButton.Enabled = false;
			this.acceptButton.Location = new System.Drawing.Point(295, 293);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(85, 23);
			this.acceptButton.TabIndex = 1;
			this.acceptButton.Tag = "";
			this.acceptButton.Text = "Einfügen";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// previewButton
			// 
			this.previewButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.previewButton.Location = new System.Drawing.Point(386, 104);
			this.previewButton.Margin = new System.Windows.Forms.Padding(6, 6, 0, 10);
			this.previewButton.Name = "previewButton";
			this.previewButton.Size = new System.Drawing.Size(85, 23);
			this.previewButton.TabIndex = 2;
			this.previewButton.Tag = "";
			this.previewButton.Text = "Vorschau";
			this.previewButton.Click += new System.EventHandler(this.previewButton_Click);
			// 
			// previewWordProcessor
			// 
			this.previewWordProcessor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.previewWordProcessor.Cursor = System.Windows.Forms.Cursors.Default;
			this.previewWordProcessor.Location = new System.Drawing.Point(0, 137);
			this.previewWordProcessor.Margin = new System.Windows.Forms.Padding(0);
			this.previewWordProcessor.Name = "previewWordProcessor";
			this.previewWordProcessor.ReadOnlyMode = true;
			this.previewWordProcessor.Size = new System.Drawing.Size(471, 146);
			this.previewWordProcessor.SpellEngine = null;
			this.previewWordProcessor.TabIndex = 3;
			this.previewWordProcessor.TabStop = false;
			// 
			// formulaLabel
			// 
			this.formulaLabel.Location = new System.Drawing.Point(0, 0);
			this.formulaLabel.Name = "formulaLabel";
			this.formulaLabel.Size = new System.Drawing.Size(72, 15);
			this.formulaLabel.TabIndex = 0;
			this.formulaLabel.Text = "TeX-Formel:";
			// 
			// formulaTextEditor
			// 
			this.formulaTextEditor.AcceptsTab = true;
			this.formulaTextEditor.AllowUndo = false;
			this.formulaTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.formulaTextEditor.Location = new System.Drawing.Point(0, 20);
			this.formulaTextEditor.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.formulaTextEditor.Multiline = true;
			this.formulaTextEditor.Name = "formulaTextEditor";
			this.formulaTextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.formulaTextEditor.Separator = '\0';
			this.formulaTextEditor.Size = new System.Drawing.Size(471, 78);
			this.formulaTextEditor.TabIndex = 1;
			this.formulaTextEditor.AutoCompleting += new ZenlaNia.Controls.AutoCompletingEventHandler(this.formulaTextEditor_AutoCompleting);
			this.formulaTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formulaTextEditor_KeyDown);
			this.formulaTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.formulaTextEditor_KeyPress);
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(517, 48);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 352);
			this.helpBox.TabIndex = 3;
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 48);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(517, 352);
			this.paddingPanel.TabIndex = 0;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			UltraToolbar1.DockedColumn = 0;
			UltraToolbar1.DockedRow = 0;
			UltraToolbar1.IsMainMenuBar = true;
			UltraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuToolFile,
            popupMenuToolEdit,
            popupMenuToolSymbols,
            popupMenuToolFunctions,
            popupMenuToolAccents,
            popupMenuToolScripts,
            popupMenuToolTemplates,
            popupMenuToolInsertFormula,
            popupMenuToolHelp});
			UltraToolbar1.Text = "Menu";
			UltraToolbar2.DockedColumn = 0;
			UltraToolbar2.DockedRow = 1;
			comboBoxToolFormulaSize.InstanceProps.IsFirstInGroup = true;
			stateButtonToolEditAutoComplete.InstanceProps.IsFirstInGroup = true;
			stateButtonToolEditAutoComplete.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			UltraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolCutStandard,
            buttonToolCopyStandard,
            buttonToolPasteStandard,
            comboBoxToolFormulaSize,
            stateButtonToolEditAutoComplete});
			UltraToolbar2.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            UltraToolbar1,
            UltraToolbar2});
			buttonToolExit.SharedPropsInternal.Caption = "FileExit";
			appearance.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
			buttonToolCut.SharedPropsInternal.AppearancesSmall.Appearance = appearance;
			buttonToolCut.SharedPropsInternal.Caption = "Cut";
			buttonToolCut.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			buttonToolCopy.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
			buttonToolCopy.SharedPropsInternal.Caption = "Copy";
			buttonToolCopy.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paste;
			buttonToolPaste.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
			buttonToolPaste.SharedPropsInternal.Caption = "Paste";
			buttonToolPaste.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			buttonToolAbortDownload.SharedPropsInternal.Caption = "CancelDownload";
			popupMenuToolFile2.SharedPropsInternal.Caption = "FileMenu";
			popupMenuToolFile2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
			buttonToolExit2.InstanceProps.IsFirstInGroup = true;
			popupMenuToolFile2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolExit2});
			popupMenuToolEdit2.SharedPropsInternal.Caption = "EditMenu";
			stateButtonToolAutoComplete.InstanceProps.IsFirstInGroup = true;
			stateButtonToolAutoComplete.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			popupMenuToolEdit2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolCut2,
            buttonToolCopy2,
            buttonToolPaste2,
            stateButtonToolAutoComplete});
			popupMenuToolSymbols2.SharedPropsInternal.Caption = "Symbols";
			popupMenuToolSymbolsGreek.InstanceProps.IsFirstInGroup = true;
			popupMenuToolSymbolsOperators1.InstanceProps.IsFirstInGroup = true;
			popupMenuToolSymbolsRel1.InstanceProps.IsFirstInGroup = true;
			popupMenuToolSymbolsArrows.InstanceProps.IsFirstInGroup = true;
			popupMenuToolSymbolsOtter.InstanceProps.IsFirstInGroup = true;
			popupMenuToolSymbols2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuToolSymbolsGreek,
            popupMenuToolSymbolsOperators1,
            popupMenuToolSymbolsOperators2,
            popupMenuToolSymbolsRel1,
            popupMenuToolSymbolsRel2,
            popupMenuToolSymbolsArrows,
            popupMenuToolSymbolsLimitation,
            popupMenuToolSymbolsDots,
            popupMenuToolSymbolsOtter});
			popupMenuToolSymbolsGreek2.SharedPropsInternal.Caption = "SymbolsGreek";
			popupMenuToolSymbolsGreek2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuToolSymbolsGreek1,
            popupMenuToolSymbolsGreek3});
			popupMenuToolSymbolsOper1a.SharedPropsInternal.Caption = "SymbolsOther";
			popupMenuToolSymbolsGreek1a.SharedPropsInternal.Caption = "SymbolsGreek1";
			popupMenuToolSymbolsGreek3a.SharedPropsInternal.Caption = "SymbolsGreek2";
			popupMenuToolSymbolsOperators1a.SharedPropsInternal.Caption = "SymbolsOperators1";
			popupMenuToolSymbolsOperators2a.SharedPropsInternal.Caption = "SymbolsOperators2";
			popupMenuToolSymbRel1.SharedPropsInternal.Caption = "SymbolsRel1";
			popupMenuToolSymbRel2.SharedPropsInternal.Caption = "SymbolsRel2";
			popupMenuToolSymbolsArrows2.SharedPropsInternal.Caption = "SymbolsArrows";
			popupMenuToolSymbolsLimitation2.SharedPropsInternal.Caption = "SymbolsLimitation";
			popupMenuToolSymbolsDots1.SharedPropsInternal.Caption = "SymbolsDots";
			popupMenuToolSymbolsOof.SharedPropsInternal.Caption = "SymbolsTypographic";
			popupMenuToolAccents1.SharedPropsInternal.Caption = "Accents";
			popupMenuToolFunctions2.SharedPropsInternal.Caption = "Functions";
			popupMenuToolFunctions2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuToolFunctions21,
            popupMenuToolFunctions22,
            popupMenuToolFunctions23});
			popupMenuToolFunctions3.SharedPropsInternal.Caption = "Functions1";
			popupMenuToolFunctions4.SharedPropsInternal.Caption = "Functions2";
			popupMenuToolFunctions5.SharedPropsInternal.Caption = "Functions3";
			popupMenuToolScripts2.SharedPropsInternal.Caption = "Scripts";
			popupMenuToolTemplates2.SharedPropsInternal.Caption = "Templates";
			popupMenuToolTemplates2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuToolTemplatesFractions,
            popupMenuToolTemplatesEquation,
            popupMenuToolTemplatesSmallUpperCase,
            popupMenuToolTemplatesIntegral,
            popupMenuToolTemplatesLogicQuant,
            popupMenuToolTemplatesMatrix,
            popupMenuToolTemplatesSpaces,
            popupMenuToolTemplatesOverUnderTerm,
            popupMenuToolTemplatesSqrt});
			popupMenuToolTemplatesSmallUpperCase1.SharedPropsInternal.Caption = "TemplatesSmallUpperCase";
			popupMenuToolTemplatesOverUnderTerm1.SharedPropsInternal.Caption = "TemplatesOverUnderTerm";
			popupMenuToolTemplatesLogicQuant1.SharedPropsInternal.Caption = "TemplatesLogicQuant";
			popupMenuToolTemplatesFractions1.SharedPropsInternal.Caption = "TemplatesFractions";
			popupMenuToolTemplatesSpaces1.SharedPropsInternal.Caption = "TemplatesSpaces";
			popupMenuToolTemplatesMatrix1.SharedPropsInternal.Caption = "TemplatesMatrix";
			popupMenuToolTemplatesMatrix1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuToolTemplatesMatrix4,
            popupMenuToolTemplatesMatrix5,
            popupMenuToolTemplatesMatrix6,
            popupMenuToolTemplatesMatrix7});
			popupMenuToolTemplatesEquation1.SharedPropsInternal.Caption = "TemplatesEquation";
			popupMenuToolTemplatesMatrix11.SharedPropsInternal.Caption = "TemplatesMatrix1";
			popupMenuToolTemplatesMatrix12.SharedPropsInternal.Caption = "TemplatesMatrix2";
			popupMenuToolTemplatesMatrix13.SharedPropsInternal.Caption = "TemplatesMatrix3";
			popupMenuToolTemplatesMatrix14.SharedPropsInternal.Caption = "TemplatesMatrix4";
			popupMenuToolFormula.SharedPropsInternal.Caption = "Formula";
			popupMenuToolTemplatesSqrt1.SharedPropsInternal.Caption = "TemplatesSqrt";
			popupMenuToolTemplatesIntegral1.SharedPropsInternal.Caption = "templatesIntegral";
			appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.FAQ;
			buttonToolOnlineFAQ.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
			buttonToolOnlineFAQ.SharedPropsInternal.Caption = "HelpCitaviOnlineFAQ";
			buttonToolOnlineFeedback.SharedPropsInternal.Caption = "HelpCitaviOnlineFeedback";
			buttonToolLicense.SharedPropsInternal.Caption = "HelpLicense";
			buttonToolInfo.SharedPropsInternal.Caption = "HelpInfo";
			appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CitaviUpdate;
			buttonToolLiveUpdate.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
			buttonToolLiveUpdate.SharedPropsInternal.Caption = "HelpLiveUpdate";
			appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Support;
			buttonToolOnlineSupport.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
			buttonToolOnlineSupport.SharedPropsInternal.Caption = "HelpCitaviOnlineSupport";
			buttonToolOnline.SharedPropsInternal.Caption = "HelpCitaviOnline";
			appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Manual;
			buttonToolManual.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
			buttonToolManual.SharedPropsInternal.Caption = "HelpCitaviManual";
			buttonToolManual.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
			popupMenuToolHelp2.SharedPropsInternal.Caption = "HelpMenu";
			buttonToolManual2.InstanceProps.IsFirstInGroup = true;
			buttonToolLiveUpdate2.InstanceProps.IsFirstInGroup = true;
			buttonToolBuyCitavi.InstanceProps.IsFirstInGroup = true;
			popupMenuToolHelp2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolManual2,
            buttonToolOnlineSupport2,
            buttonToolOnlineFeedback2,
            buttonToolLiveUpdate2,
            buttonToolSetupUSBInstallation,
            buttonToolSetupRepair,
            buttonToolSetupChange,
            buttonToolBuyCitavi,
            buttonToolLicense2,
            buttonToolInfo2});
			comboBoxToolFormulaSize2.SharedPropsInternal.Caption = "FormulaSize";
			comboBoxToolFormulaSize2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			comboBoxToolFormulaSize2.Text = "Grösse:";
			FormulaSize.PreferredDropDownSize = new System.Drawing.Size(0, 0);
			comboBoxToolFormulaSize2.ValueList = FormulaSize;
			stateButtonToolEditAutocompleteF.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayToolImage;
			stateButtonToolEditAutocompleteF.SharedPropsInternal.Caption = "EditAutoComplete";
			stateButtonToolEditAutocompleteF.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
			stateButtonToolEditAutocompleteF.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Ins;
			buttonToolSetupUSBInstallation2.SharedPropsInternal.Caption = "HelpSetupUSBInstallation";
			buttonToolSetupChange2.SharedPropsInternal.Caption = "HelpSetupChange";
			buttonToolSetupRepair2.SharedPropsInternal.Caption = "HelpSetupRepair";
			buttonToolBuyCitavi2.SharedPropsInternal.Caption = "HelpBuyCitavi";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolExit,
            buttonToolCut,
            buttonToolCopy,
            buttonToolPaste,
            buttonToolAbortDownload,
            popupMenuToolFile2,
            popupMenuToolEdit2,
            popupMenuToolSymbols2,
            popupMenuToolSymbolsGreek2,
            popupMenuToolSymbolsOper1a,
            popupMenuToolSymbolsGreek1a,
            popupMenuToolSymbolsGreek3a,
            popupMenuToolSymbolsOperators1a,
            popupMenuToolSymbolsOperators2a,
            popupMenuToolSymbRel1,
            popupMenuToolSymbRel2,
            popupMenuToolSymbolsArrows2,
            popupMenuToolSymbolsLimitation2,
            popupMenuToolSymbolsDots1,
            popupMenuToolSymbolsOof,
            popupMenuToolAccents1,
            popupMenuToolFunctions2,
            popupMenuToolFunctions3,
            popupMenuToolFunctions4,
            popupMenuToolFunctions5,
            popupMenuToolScripts2,
            popupMenuToolTemplates2,
            popupMenuToolTemplatesSmallUpperCase1,
            popupMenuToolTemplatesOverUnderTerm1,
            popupMenuToolTemplatesLogicQuant1,
            popupMenuToolTemplatesFractions1,
            popupMenuToolTemplatesSpaces1,
            popupMenuToolTemplatesMatrix1,
            popupMenuToolTemplatesEquation1,
            popupMenuToolTemplatesMatrix11,
            popupMenuToolTemplatesMatrix12,
            popupMenuToolTemplatesMatrix13,
            popupMenuToolTemplatesMatrix14,
            popupMenuToolFormula,
            popupMenuToolTemplatesSqrt1,
            popupMenuToolTemplatesIntegral1,
            buttonToolOnlineFAQ,
            buttonToolOnlineFeedback,
            buttonToolLicense,
            buttonToolInfo,
            buttonToolLiveUpdate,
            buttonToolOnlineSupport,
            buttonToolOnline,
            buttonToolManual,
            popupMenuToolHelp2,
            comboBoxToolFormulaSize2,
            stateButtonToolEditAutocompleteF,
            buttonToolSetupUSBInstallation2,
            buttonToolSetupChange2,
            buttonToolSetupRepair2,
            buttonToolBuyCitavi2});
			this.toolbarsManager.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.toolbarsManager_ToolValueChanged);
			// 
			// _MathEditorForm_Toolbars_Dock_Area_Left
			// 
			this._MathEditorForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MathEditorForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._MathEditorForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._MathEditorForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MathEditorForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 48);
			this._MathEditorForm_Toolbars_Dock_Area_Left.Name = "_MathEditorForm_Toolbars_Dock_Area_Left";
			this._MathEditorForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 352);
			this._MathEditorForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _MathEditorForm_Toolbars_Dock_Area_Right
			// 
			this._MathEditorForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MathEditorForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._MathEditorForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._MathEditorForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MathEditorForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(717, 48);
			this._MathEditorForm_Toolbars_Dock_Area_Right.Name = "_MathEditorForm_Toolbars_Dock_Area_Right";
			this._MathEditorForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 352);
			this._MathEditorForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _MathEditorForm_Toolbars_Dock_Area_Top
			// 
			this._MathEditorForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MathEditorForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._MathEditorForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._MathEditorForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MathEditorForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._MathEditorForm_Toolbars_Dock_Area_Top.Name = "_MathEditorForm_Toolbars_Dock_Area_Top";
			this._MathEditorForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(717, 48);
			this._MathEditorForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _MathEditorForm_Toolbars_Dock_Area_Bottom
			// 
			this._MathEditorForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MathEditorForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._MathEditorForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._MathEditorForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MathEditorForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 400);
			this._MathEditorForm_Toolbars_Dock_Area_Bottom.Name = "_MathEditorForm_Toolbars_Dock_Area_Bottom";
			this._MathEditorForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(717, 0);
			this._MathEditorForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// MathEditorForm
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(717, 400);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._MathEditorForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._MathEditorForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._MathEditorForm_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._MathEditorForm_Toolbars_Dock_Area_Bottom);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(725, 400);
			this.Name = "MathEditorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Formel-Editor";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.paddingPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private static Regex ParameterRegex = new Regex(@"\{(.+?)\}", RegexOptions.Singleline);
	}
}
