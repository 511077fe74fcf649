/*
 * Draws a horizontal linear gauge as a Windows Forms control. It shows a main scale line with
 * major, intermediate and minor ticks and number labels, a triangular pointer at the current
 * value, and a footer row with label, value and unit. CalcRectangles derives the size factors from
 * the client size against a 200 x 100 reference, and it runs again on resize and when
 * DrawInstrument changes, so OnPaint always works with current factors. The appearance setters
 * store their value and call Refresh, which repaints at once. OnPaint builds the scale in a fresh
 * bitmap, copies it to the screen, then draws the pointer, the texts and the border directly on
 * top.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Drawing.Drawing2D;

namespace Vendor.DriveServiceTool.Instruments
{
	public class LinearGauge : Control
	{
		private IContainer components;
		private Rectangle rectMyClient;
		/// <summary>
		/// Scale factors set by CalcRectangles: fHorzScale is client width / defaultWidth,
		/// fVertScale is client height / defaultHeight, and fScale is the smaller of the two.
		/// OnPaint uses fHorzScale for fonts, borders and the pointer, and fScale for tick lengths.
		/// </summary>
		private float fScale = 1.0F;
		private float fHorzScale = 1.0F;
		private float fVertScale = 1.0F;
		/// <summary>
		/// Set to the client centre by CalcRectangles.
		/// </summary>
		private Point ptCenter = new Point(100, 50);
		/// <summary>
		/// Reference size: at 200 x 100 pixels every factor is 1 and the pixel settings below apply
		/// unscaled.
		/// </summary>
		private int defaultWidth = 200;
		private int defaultHeight = 100;
		private bool bDrawBackground = true;
		/// <summary>
		/// The main line is inset by the full left and right borders times fHorzScale. The text
		/// margins use half of them, halved as integers before scaling. The bottom border places
		/// the text row without scaling.
		/// </summary>
		private int iBorderLeft = 10;
		private int iBorderRight = 10;
		private int iBorderTop = 10;
		private int iBorderBottom = 10;
		private Color clrMainScaleColor = Color.Gray;
		private float fltMainScaleWidth = 1.0F;
		/// <summary>
		/// Created anew in each instrument paint and disposed there once copied, so it holds no
		/// image between paints.
		/// </summary>
		private Bitmap anzeigeBitmap;
		private float minValue = -100.0F;
		private float maxValue = 100.0F;
		/// <summary>
		/// With the default range of -100..100, the major step gives 200 / 50 = 4 steps, so 5
		/// labelled ticks, and the minor step gives 50 / 2 - 1 = 24 minor ticks between each pair.
		/// </summary>
		private float fltScaleLinesMajorStepValue = 50.0F;
		private Color clrScaleLinesMajorColor = Color.Gray;
		private int iScaleLinesMajorLength = 10;
		private int iScaleLinesMajorWidth = 2;
		private float fltScaleLinesMinorStepValue = 2.0F;
		private Color clrScaleLinesMinorColor = Color.Gray;
		private int iScaleLinesMinorLength = 3;
		private int iScaleLinesMinorWidth = 1;
		private float fltScaleLinesInterStepValue = 25.0F;
		private Color clrScaleLinesInterColor = Color.Gray;
		private int iScaleLinesInterLength = 7;
		private int iScaleLinesInterWidth = 1;
		private Color clrNumberColor = Color.Gray;
		/// <summary>
		/// Kept inside [minValue, maxValue] as they stood when Value was last set.
		/// </summary>
		private float fltValue = 0.0F;
		private Color clrPointerColor = Color.Orange;
		private int iPointerWidth = 10;
		private int iPointerHeight = 20;
		private string strTextLabel = "";
		private string strTextUnit = "";
		private Color clrBorderColor = Color.Gray;
		/// <summary>
		/// False draws only background, texts and border; true adds the scale and the pointer.
		/// </summary>
		private bool bDrawInstrument = false;
		private LinearGauge.NumericStyleEnum numericStyle = LinearGauge.NumericStyleEnum.Normal;

		public LinearGauge()
		{
			InitializeComponent();
			// Requests buffered painting; OnPaintBackground below is empty, so OnPaint does the
			// full fill itself.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// Computes the first scale factors from the client size at construction.
			Init();
		}

		private void Init()
		{
			this.CalcRectangles();
		}

		/// <summary>
		/// The components container is released only on an explicit dispose; on the finalizer path
		/// only the base runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#region Ausgeblendete Eigenschaften
		/// <summary>
		/// These hiding members always read false and discard any assigned value. ForeColor and
		/// ImeMode are redeclared as bool, so through a LinearGauge reference they read as bool,
		/// while through a Control reference the base properties still apply.
		/// </summary>
		public new bool AllowDrop
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public new bool AutoSize
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public new bool ForeColor
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public new bool ImeMode
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// Passes the value to the base and repaints, since OnPaint fills with BackColor and builds
		/// every text font from Font.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				bDrawBackground = true;
				Refresh();
			}
		}

		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				bDrawBackground = true;
				Refresh();
			}
		}

		public override ImageLayout BackgroundImageLayout
		{
			get
			{
				return base.BackgroundImageLayout;
			}
			set
			{
				base.BackgroundImageLayout = value;
				bDrawBackground = true;
				Refresh();
			}
		}
		#endregion
		#region Neue Eigenschaften
		#region Appearance
		[
		Description("Draw an instrument or the value."),
		Category("Sonstiges"),
		DefaultValue(typeof (bool), "false"), Browsable(true)
		]
		public bool DrawInstrument
		{
			get
			{
				return bDrawInstrument;
			}
			set
			{
				// Recomputes the scale factors and repaints even when the value did not change.
				bDrawInstrument = value;
				this.CalcRectangles();
				bDrawBackground = true;
				Refresh();
			}
		}

		[
		Description("Style of the numeric value."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public LinearGauge.NumericStyleEnum NumericStyle
		{
			get
			{
				return this.numericStyle;
			}
			set
			{
				// Stored and repainted only on change.
				if (this.numericStyle != value)
				{
					this.numericStyle = value;
					Refresh();
				}
			}
		}

		[
		Description("Width of the left border."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int BorderLeft
		{
			get
			{
				return iBorderLeft;
			}
			set
			{
				// The same value is ignored; any other value, negative included, is stored and
				// repainted. The other border setters follow the same rule.
				if (iBorderLeft != value)
				{
					iBorderLeft = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("Width of the right border."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int BorderRight
		{
			get
			{
				return iBorderRight;
			}
			set
			{
				if (iBorderRight != value)
				{
					iBorderRight = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("Width of the top border."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int BorderTop
		{
			get
			{
				return iBorderTop;
			}
			set
			{
				if (iBorderTop != value)
				{
					iBorderTop = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("Width of the bottom border."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int BorderBottom
		{
			get
			{
				return iBorderBottom;
			}
			set
			{
				if (iBorderBottom != value)
				{
					iBorderBottom = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("Color of the main scale."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public Color MainScaleColor
		{
			get
			{
				return clrMainScaleColor;
			}
			set
			{
				if (clrMainScaleColor != value)
				{
					clrMainScaleColor = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("Width of the main scale."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public float MainScaleWidth
		{
			get
			{
				return fltMainScaleWidth;
			}
			set
			{
				if (fltMainScaleWidth != value)
				{
					fltMainScaleWidth = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The minimum value to show on the scale."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public float MinValue
		{
			get
			{
				return minValue;
			}
			set
			{
				// Not checked against MaxValue. If MinValue is equal to or greater than MaxValue,
				// the major step count is not positive and OnPaint draws no ticks. The current
				// Value is not clamped again.
				if (minValue != value)
				{
					minValue = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The maximum value to show on the scale."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public float MaxValue
		{
			get
			{
				return maxValue;
			}
			set
			{
				if (maxValue != value)
				{
					maxValue = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The step value of the major scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public float ScaleLinesMajorStepValue
		{
			get
			{
				return fltScaleLinesMajorStepValue;
			}
			set
			{
				if ((fltScaleLinesMajorStepValue != value) && (value > 0.0F))
				{
					// Non-positive steps are ignored. The step is capped at MaxValue as it stands
					// when this setter runs, so a later change of MaxValue does not re-cap it. A
					// MaxValue of 0 or less caps nothing, as it would leave no positive step.
					fltScaleLinesMajorStepValue = (this.MaxValue > 0.0F) ? Math.Min(value, this.MaxValue) : value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The color of the major scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public Color ScaleLinesMajorColor
		{
			get
			{
				return clrScaleLinesMajorColor;
			}
			set
			{
				if (clrScaleLinesMajorColor != value)
				{
					clrScaleLinesMajorColor = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The length of the major scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int ScaleLinesMajorLength
		{
			get
			{
				return iScaleLinesMajorLength;
			}
			set
			{
				if (iScaleLinesMajorLength != value)
				{
					iScaleLinesMajorLength = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The width of the major scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int ScaleLinesMajorWidth
		{
			get
			{
				return iScaleLinesMajorWidth;
			}
			set
			{
				if (iScaleLinesMajorWidth != value)
				{
					iScaleLinesMajorWidth = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The step value of the minor scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public float ScaleLinesMinorStepValue
		{
			get
			{
				return fltScaleLinesMinorStepValue;
			}
			set
			{
				if ((fltScaleLinesMinorStepValue != value) && (value > 0.0F))
				{
					// Same rule as the major step: positive only, capped at MaxValue at set time.
					// For example, 150 with MaxValue 100 is stored as 100.
					fltScaleLinesMinorStepValue = (this.MaxValue > 0.0F) ? Math.Min(value, this.MaxValue) : value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The color of the minor scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public Color ScaleLinesMinorColor
		{
			get
			{
				return clrScaleLinesMinorColor;
			}
			set
			{
				if (clrScaleLinesMinorColor != value)
				{
					clrScaleLinesMinorColor = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The length of the minor scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int ScaleLinesMinorLength
		{
			get
			{
				return iScaleLinesMinorLength;
			}
			set
			{
				if (iScaleLinesMinorLength != value)
				{
					iScaleLinesMinorLength = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The width of the minor scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int ScaleLinesMinorWidth
		{
			get
			{
				return iScaleLinesMinorWidth;
			}
			set
			{
				if (iScaleLinesMinorWidth != value)
				{
					iScaleLinesMinorWidth = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The step value of the inter scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public float ScaleLinesInterStepValue
		{
			get
			{
				return fltScaleLinesInterStepValue;
			}
			set
			{
				if ((fltScaleLinesInterStepValue != value) && (value > 0.0F))
				{
					fltScaleLinesInterStepValue = (this.MaxValue > 0.0F) ? Math.Min(value, this.MaxValue) : value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The color of the inter scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public Color ScaleLinesInterColor
		{
			get
			{
				return clrScaleLinesInterColor;
			}
			set
			{
				if (clrScaleLinesInterColor != value)
				{
					clrScaleLinesInterColor = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The length of the inter scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int ScaleLinesInterLength
		{
			get
			{
				return iScaleLinesInterLength;
			}
			set
			{
				if (iScaleLinesInterLength != value)
				{
					iScaleLinesInterLength = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The width of the inter scale lines."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int ScaleLinesInterWidth
		{
			get
			{
				return iScaleLinesInterWidth;
			}
			set
			{
				if (iScaleLinesInterWidth != value)
				{
					iScaleLinesInterWidth = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("Color of the numbers."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public Color NumberColor
		{
			get
			{
				return clrNumberColor;
			}
			set
			{
				if (clrNumberColor != value)
				{
					clrNumberColor = value;
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("The value."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public float Value
		{
			get
			{
				return fltValue;
			}
			set
			{
				// The compare is made before clamping, so setting an out-of-range value again
				// clamps it again and repaints.
				if (fltValue != value)
				{
					// With the range -100..100, 150 gives Max(150, -100) = 150, then Min(150, 100)
					// = 100, and -130 gives -100. If MinValue exceeds MaxValue, the result is
					// always MaxValue.
					fltValue = Math.Min(Math.Max(value, minValue), maxValue);
					if (this.DesignMode)
					{
						bDrawBackground = true;
					}
					bDrawBackground = true;
					Refresh();
				}
			}
		}

		[
		Description("Color of the pointer."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public Color PointerColor
		{
			get
			{
				return clrPointerColor;
			}
			set
			{
				if (clrPointerColor != value)
				{
					clrPointerColor = value;
					Refresh();
				}
			}
		}

		[
		Description("Width of the pointer."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int PointerWidth
		{
			get
			{
				return iPointerWidth;
			}
			set
			{
				if (iPointerWidth != value)
				{
					iPointerWidth = value;
					Refresh();
				}
			}
		}

		[
		Description("Height of the pointer."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public int PointerHeight
		{
			get
			{
				return iPointerHeight;
			}
			set
			{
				if (iPointerHeight != value)
				{
					iPointerHeight = value;
					Refresh();
				}
			}
		}

		[
		Description("Parameter name."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public string TextLabel
		{
			get
			{
				return strTextLabel;
			}
			set
			{
				if (strTextLabel != value)
				{
					strTextLabel = value;
					Refresh();
				}
			}
		}

		[
		Description("Parameter unit."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public string TextUnit
		{
			get
			{
				return strTextUnit;
			}
			set
			{
				if (strTextUnit != value)
				{
					strTextUnit = value;
					Refresh();
				}
			}
		}

		[
		Description("Color of the border."),
		Category("Sonstiges"),
		Browsable(true)
		]
		public Color BorderColor
		{
			get
			{
				return clrBorderColor;
			}
			set
			{
				if (clrBorderColor != value)
				{
					clrBorderColor = value;
					Refresh();
				}
			}
		}

		#endregion
		#endregion

		/// <summary>
		/// Left empty so no separate background erase happens; both paths in OnPaint fill the whole
		/// client area with BackColor.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		#region Zeichnen der Instrumente
		protected override void OnPaint(PaintEventArgs pe)
		{
			StringFormat textFormat = new StringFormat();

			float fValueMax = this.maxValue;
			float fValueMin = this.minValue;
			// The main line sits a third of the way down, by integer division, e.g. a height of
			// 100 gives y 33. Both branches below replace this first iPosText.
			int iPosMainLine = this.Height / 3;
			int iPosText = this.Height / 3 * 2;

			Point ptMainLineStart = new Point(Convert.ToInt32(this.BorderLeft * this.fHorzScale), iPosMainLine);
			Point ptMainLineEnd = new Point(Convert.ToInt32(this.Width - this.BorderRight * this.fHorzScale), iPosMainLine);

			// Pixels per value unit. At a width of 400, fHorzScale is 2, the line runs from x 20
			// to x 380, and 360 / 200 gives 1.8 pixels per unit. Value 0 then maps to 20 + 100 ×
			// 1.8 = 200.
			float fFaktor = (ptMainLineEnd.X - ptMainLineStart.X) / (fValueMax - fValueMin);

			if (this.DrawInstrument)
			{
				// The bitmap is rebuilt on every paint with the scale drawn into it, and released
				// once copied. The pointer is drawn afterwards straight onto the screen graphics
				// with anti-aliasing, on top of the copied image.
				anzeigeBitmap = new Bitmap(Width, Height, pe.Graphics);
				Graphics g = Graphics.FromImage(anzeigeBitmap);
				SolidBrush brushBack = new SolidBrush(BackColor);
				g.FillRectangle(brushBack, ClientRectangle);
				brushBack.Dispose();
				g.SetClip(this.ClientRectangle);
				Pen penMainLine = new Pen(MainScaleColor, MainScaleWidth);
				g.DrawLine(penMainLine, ptMainLineStart, ptMainLineEnd);
				penMainLine.Dispose();

				string sText = "";
				float fOffset = 0.0F;

				float fMajorStepCount = (fValueMax - fValueMin) / this.fltScaleLinesMajorStepValue;

				// The ticks are drawn only when there are between 0 and 100 major steps. A zero or
				// inverted range, or a step so small that the count reaches 100 or more, leaves
				// only the main line.
				if ((fMajorStepCount > 0.0F) && (fMajorStepCount < 100.0F))
				{
					while (fOffset <= (fValueMax - fValueMin))
					{
						//Werte
						double dNumber = (double) fValueMin + fOffset;
						// Rounding to 3 decimals hides float noise. A text longer than 5
						// characters switches to two significant digits: 1234.5 gives "1234.5",
						// which is 6 characters, so it becomes "1.2E+03".
						dNumber = Math.Round(dNumber, 3);
						sText = dNumber.ToString();
						if (sText.Length > 5)
						{
							sText = dNumber.ToString("g2");
						}
						int iMajorLength = Convert.ToInt32(this.iScaleLinesMajorLength * this.fScale);
						// Tick lengths are scaled against the reference size, e.g. 10 px at 200 x 100
						// whatever the range.
						Pen penMajor = new Pen(this.clrScaleLinesMajorColor,this.iScaleLinesMajorWidth);
						g.DrawLine(penMajor, ptMainLineStart.X + (fOffset * fFaktor), ptMainLineStart.Y, ptMainLineStart.X + (fOffset * fFaktor), ptMainLineStart.Y - iMajorLength);
						penMajor.Dispose();

						// Subdivisions fill the gap after each major tick except the last, so
						// nothing is drawn past the range end.
						if (fOffset < (fValueMax - fValueMin))
						{
							//Unterteilungen
							int iScaleCount = Convert.ToInt32((this.ScaleLinesMajorStepValue / this.fltScaleLinesMinorStepValue) - 1);
							for (int i = 1; i <= iScaleCount; i++)
							{
								//Striche
								if ((iScaleCount % 2 == 1) && (((iScaleCount / 2) + 1) == i))
								{
									Pen penInter = new Pen(clrScaleLinesInterColor,this.iScaleLinesInterWidth);
									g.DrawLine(penInter,
										ptMainLineStart.X + (fOffset * fFaktor) + (i * this.fltScaleLinesMinorStepValue * fFaktor),
										ptMainLineStart.Y,
										ptMainLineStart.X + (fOffset * fFaktor) + (i * this.fltScaleLinesMinorStepValue * fFaktor),
										ptMainLineStart.Y - (iScaleLinesInterLength * this.fScale));
									penInter.Dispose();
								}
								else
								{
									Pen penMinor = new Pen(clrScaleLinesMinorColor,this.iScaleLinesMinorWidth);
									g.DrawLine(penMinor,
										ptMainLineStart.X + (fOffset * fFaktor) + (i * this.fltScaleLinesMinorStepValue * fFaktor),
										ptMainLineStart.Y,
										ptMainLineStart.X + (fOffset * fFaktor) + (i * this.fltScaleLinesMinorStepValue * fFaktor),
										ptMainLineStart.Y - (iScaleLinesMinorLength * this.fScale));
									penMinor.Dispose();
								}
							}
						}

						StringFormat textFormat2 = new StringFormat();
						textFormat2.Alignment = StringAlignment.Center;
						textFormat2.LineAlignment = StringAlignment.Far;
						// Number fonts grow with the width ratio only, not with fScale.
						Font fnt2 = new Font(Font.Name,Font.SizeInPoints * this.fHorzScale,Font.Style);
						SolidBrush brushNumber = new SolidBrush(this.clrNumberColor);
						// Centred on the tick and bottom-aligned to its top end, so the number
						// sits just above the tick.
						g.DrawString(sText, fnt2, brushNumber, ptMainLineStart.X + (fOffset * fFaktor), ptMainLineStart.Y - iMajorLength, textFormat2);
						brushNumber.Dispose();
						fnt2.Dispose();
						textFormat2.Dispose();

						fOffset = fOffset + fltScaleLinesMajorStepValue;
						// fOffset is rounded to 5 decimals after each step so that repeated float
						// additions do not drift just past the range end and drop the last tick.
						fOffset = (float) Math.Round(fOffset, 5);
					}
				}

				g.Dispose();
				// The scale image is copied first, so the pointer below is painted over it.
				pe.Graphics.DrawImageUnscaled(anzeigeBitmap, 0, 0);
				anzeigeBitmap.Dispose();
				// These settings stay on the screen graphics for the rest of the paint, so the
				// texts and border are also anti-aliased.
				pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				pe.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

				PointF[] pt = new PointF[3];
				//Draw pointer
				pt[0].X = ptMainLineStart.X + ((fltValue - minValue) * fFaktor);		//punta
				pt[0].Y = ptMainLineStart.Y + 1;								//punta
				pt[1].X = ptMainLineStart.X + ((fltValue - minValue) * fFaktor) + iPointerWidth * fHorzScale / 2f;
				pt[1].Y = ptMainLineStart.Y + iPointerHeight * fHorzScale;
				pt[2].X = ptMainLineStart.X + ((fltValue - minValue) * fFaktor) - iPointerWidth * fHorzScale / 2f;
				pt[2].Y = ptMainLineStart.Y + iPointerHeight * fHorzScale;
				SolidBrush brushPointer = new SolidBrush(this.clrPointerColor);
				pe.Graphics.FillPolygon(brushPointer, pt);
				brushPointer.Dispose();

				//Draw pointer shadow right side
				pt[0].X = ptMainLineStart.X + ((fltValue - minValue) * fFaktor);		//punta
				pt[0].Y = ptMainLineStart.Y + 1;								//punta
				pt[1].X = ptMainLineStart.X + ((fltValue - minValue) * fFaktor) + iPointerWidth * fHorzScale / 2f;
				pt[1].Y = ptMainLineStart.Y + iPointerHeight * fHorzScale;
				pt[2].X = ptMainLineStart.X + ((fltValue - minValue) * fFaktor);
				pt[2].Y = ptMainLineStart.Y + iPointerHeight * fHorzScale;
				SolidBrush brushShadow = new SolidBrush(Color.FromArgb(125,Color.Black));
				pe.Graphics.FillPolygon(brushShadow, pt);
				brushShadow.Dispose();

				//Coordinates of legend text
				iPosText = Height - this.iBorderBottom;
				textFormat.LineAlignment = StringAlignment.Far;
			}
			else
			{
				//Case DrawInstrument = False

				anzeigeBitmap = new Bitmap(Width, Height, pe.Graphics);
				Graphics g = Graphics.FromImage(anzeigeBitmap);
				SolidBrush brushBack = new SolidBrush(BackColor);
				g.FillRectangle(brushBack, ClientRectangle);
				brushBack.Dispose();
				g.Dispose();
				pe.Graphics.DrawImageUnscaled(anzeigeBitmap, 0, 0);
				anzeigeBitmap.Dispose();

				//Coordinates of legend text
				iPosText = Height - this.iBorderBottom;
				textFormat.LineAlignment = StringAlignment.Far;
			}




			//Create font
			Font fnt = new Font(Font.Name,Font.SizeInPoints * this.fHorzScale,Font.Style);
			SolidBrush brushText = new SolidBrush(this.clrNumberColor);

			//Draw value unit
			textFormat.Alignment = StringAlignment.Far;
			SizeF measuredStringSizeUnit = pe.Graphics.MeasureString(this.strTextUnit, fnt);
			// Right-aligned at the right margin. BorderRight / 2 is integer division, so 10 and 11
			// both give 5 before scaling.
			pe.Graphics.DrawString(strTextUnit, fnt, brushText, Width - this.BorderRight / 2 * this.fHorzScale, iPosText, textFormat);

			//Draw the value
			textFormat.Alignment = StringAlignment.Far;
			SizeF measuredStringSizeValue = pe.Graphics.MeasureString(this.fltValue.ToString(), fnt);
			// Right-aligned at the left edge of the unit text, so value and unit read side by
			// side.
			pe.Graphics.DrawString(fltValue.ToString(), fnt, brushText, Width - this.BorderRight / 2 * this.fHorzScale - measuredStringSizeUnit.Width, iPosText, textFormat);

			//Legend text
			textFormat.Alignment = StringAlignment.Near;
			string sTextLabel = this.strTextLabel;
			SizeF measuredStringSize = pe.Graphics.MeasureString(sTextLabel, fnt);
			// The room between the two half-border margins. With a width of 400, borders of 10 and
			// fHorzScale 2, this is 400 - 10 - 10 = 380.
			int iWidthLabel = Convert.ToInt32((Width - this.BorderRight / 2 * this.fHorzScale) - (this.BorderLeft / 2 * this.fHorzScale));
			if (measuredStringSize.Width > iWidthLabel)
			{
				// Characters are removed one at a time until the shortened text plus "..." fits or
				// no character is left, and the ellipsis is then appended. A label that already
				// fits is drawn unchanged.
				while ((measuredStringSize.Width > iWidthLabel) && (sTextLabel.Length > 0))
				{
					sTextLabel = sTextLabel.Substring(0,sTextLabel.Length - 1);
					string sTextShortened = sTextLabel + "...";
					measuredStringSize = pe.Graphics.MeasureString(sTextShortened, fnt);
				}
				sTextLabel = sTextLabel + "...";
			}
			// Placed one value-text height above the value row, at the left margin.
			pe.Graphics.DrawString(sTextLabel, fnt, brushText, this.BorderLeft / 2 * this.fHorzScale, iPosText - measuredStringSizeValue.Height, textFormat);


			//Draw the border
			Pen penBorder = new Pen(this.BorderColor);
			// DrawRectangle covers width + 1 pixels with its pen, so 1 is taken off each side to
			// keep the right and bottom edges visible.
			pe.Graphics.DrawRectangle(penBorder, 0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
			penBorder.Dispose();
			brushText.Dispose();
			fnt.Dispose();
			textFormat.Dispose();
		}
		#endregion

		#region Berechnungen
		/// <summary>
		/// A client size of 400 x 150 gives fHorzScale 2, fVertScale 1.5 and fScale 1.5. A zero
		/// width or height gives a zero factor.
		/// </summary>
		private void CalcRectangles()
		{
			rectMyClient = ClientRectangle;
			this.ptCenter.X = rectMyClient.Width / 2;
			this.ptCenter.Y = rectMyClient.Height / 2;
			this.fHorzScale = Convert.ToSingle(rectMyClient.Width) / Convert.ToSingle(this.defaultWidth);
			this.fVertScale = Convert.ToSingle(rectMyClient.Height) / Convert.ToSingle(this.defaultHeight);
			this.fScale = Math.Min(this.fHorzScale, this.fVertScale);
		}

		protected override void OnResize(EventArgs e)
		{
			// The factors are renewed before the repaint below, so that paint already uses the new
			// size.
			this.CalcRectangles();
			bDrawBackground = true;
			Refresh();
			base.OnResize(e);
		}

		#endregion
		#region Enumerations
		/// <summary>
		/// Values offered through the NumericStyle property.
		/// </summary>
		public enum NumericStyleEnum
		{
			Normal = 0,
			Digital = 1,
			Roller = 2
		}
		#endregion
	}
}
