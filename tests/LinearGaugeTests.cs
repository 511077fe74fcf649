/*
 * Tests LinearGauge by rendering it to a bitmap and searching regions for the distinct colours
 * NewGauge gives each part: red main scale line, magenta numbers and text, lime pointer. Each test
 * sets properties on a fresh 200×100 gauge, renders it with Render and asserts with Has, HasAt or
 * LeftmostX, which all rest on the tolerant colour match in Has. Expected positions are worked out
 * from the scale's pixels per unit, so changing the size or defaults moves every coordinate.
 */
using System;
using System.Drawing;
using Xunit;

namespace Vendor.DriveServiceTool.Instruments.Tests
{
	/// <summary>
	/// Renders the real control with DrawToBitmap, as a form would paint it, and reads its pixels.
	/// </summary>
	public class LinearGaugeTests
	{
		/// <summary>
		/// Every pixel coordinate in the tests assumes this 200×100 size. The chosen colours differ
		/// pairwise by at least 255 in summed RGB distance, so Has never mistakes one part for
		/// another.
		/// </summary>
		private static LinearGauge NewGauge(bool drawInstrument)
		{
			LinearGauge gauge = new LinearGauge();
			gauge.Size = new Size(200, 100);
			gauge.DrawInstrument = drawInstrument;
			gauge.MainScaleColor = Color.Red;
			gauge.NumberColor = Color.Magenta;
			gauge.PointerColor = Color.Lime;
			return gauge;
		}

		private static Bitmap Render(LinearGauge gauge)
		{
			// The bitmap matches the control's size, so control and bitmap coordinates are the
			// same.
			Bitmap bmp = new Bitmap(gauge.Width, gauge.Height);
			gauge.DrawToBitmap(bmp, new Rectangle(0, 0, gauge.Width, gauge.Height));
			return bmp;
		}

		/// <summary>
		/// Whether any pixel of the area, clipped to the bitmap, has the colour or one near it, as
		/// the anti-aliased edges of text and pointer have.
		/// </summary>
		private static bool Has(Bitmap bmp, Color color, Rectangle area)
		{
			// Clipping lets callers pass areas that hang over the edge, as HasAt does at the
			// border. An area fully outside becomes empty, the loops never run and the result is
			// false.
			area.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
			for (int x = area.Left; x < area.Right; x++)
			{
				for (int y = area.Top; y < area.Bottom; y++)
				{
					Color pixel = bmp.GetPixel(x, y);
					// The summed channel distance ignores alpha. An exact match gives 0, and red
					// against magenta gives 255, which stays well above the limit of 150.
					if (Math.Abs(pixel.R - color.R) + Math.Abs(pixel.G - color.G) + Math.Abs(pixel.B - color.B) < 150)
					{
						return true;
					}
				}
			}
			return false;
		}

		private static bool HasAt(Bitmap bmp, Color color, int x, int y)
		{
			// A 3×3 window centred on the point absorbs a pixel of rounding in the drawn position.
			return Has(bmp, color, new Rectangle(x - 1, y - 1, 3, 3));
		}

		/// <summary>
		/// The leftmost column that holds the colour within the rows, or -1.
		/// </summary>
		private static int LeftmostX(Bitmap bmp, Color color, int top, int bottom)
		{
			for (int x = 0; x < bmp.Width; x++)
			{
				// Each column costs one Has call over the row band, so the scan stops at the first
				// hit.
				if (Has(bmp, color, new Rectangle(x, top, 1, bottom - top)))
				{
					return x;
				}
			}
			return -1;
		}

		[Fact]
		public void InstrumentModeDrawsScaleTicksAndPointerAtValue()
		{
			LinearGauge gauge = NewGauge(true);
			gauge.MinValue = 0;
			gauge.MaxValue = 10;
			gauge.ScaleLinesMajorStepValue = 2;
			gauge.ScaleLinesMinorStepValue = 0.5F;
			gauge.ScaleLinesMajorColor = Color.Blue;
			gauge.Value = 5;
			Bitmap bmp = Render(gauge);

			// 18 px per unit from x = 10 on the line at y = 33: major ticks every 36 px with their
			// numbers just above them.
			Assert.True(HasAt(bmp, Color.Red, 50, 33));
			// Major step 2 at 18 px per unit puts the second major tick at 10 + 36 = 46. The two
			// asserts bound the tick's height between y = 20 and y = 28.
			Assert.True(HasAt(bmp, Color.Blue, 46, 28));
			Assert.False(HasAt(bmp, Color.Blue, 46, 20));
			Assert.True(Has(bmp, Color.Magenta, new Rectangle(0, 0, 200, 33)));
			// Value 5 sits 90 px from the start, near x = 100.
			Assert.True(HasAt(bmp, Color.Lime, 97, 48));
		}

		[Fact]
		public void ValueModeDrawsValueAtBottomRightAndNoScaleOrPointer()
		{
			LinearGauge gauge = NewGauge(false);
			gauge.Value = 42;
			Bitmap bmp = Render(gauge);

			Assert.False(Has(bmp, Color.Red, new Rectangle(0, 0, 200, 100)));
			Assert.False(Has(bmp, Color.Lime, new Rectangle(0, 0, 200, 100)));
			Assert.True(Has(bmp, Color.Magenta, new Rectangle(100, 50, 100, 50)));
			Assert.False(Has(bmp, Color.Magenta, new Rectangle(0, 0, 100, 100)));
		}

		[Fact]
		public void NewValueMovesPointerAndIsClampedToRange()
		{
			LinearGauge gauge = NewGauge(true);
			Assert.True(HasAt(Render(gauge), Color.Lime, 97, 48));

			gauge.Value = 50;
			Bitmap bmp = Render(gauge);
			// With the default range of -100 to 100, a move of 50 units shifts the pointer 45 px,
			// or 0.9 px per unit.
			Assert.True(HasAt(bmp, Color.Lime, 142, 48));
			Assert.False(HasAt(bmp, Color.Lime, 97, 48));

			gauge.Value = 1000;
			Assert.Equal(100, gauge.Value);
			gauge.Value = -1000;
			Assert.Equal(-100, gauge.Value);
		}

		[Fact]
		public void ScaleSettingsPlaceAndColourTheTicks()
		{
			LinearGauge gauge = NewGauge(true);
			gauge.MinValue = 0;
			gauge.MaxValue = 12;
			gauge.ScaleLinesMajorStepValue = 6;
			gauge.ScaleLinesMinorStepValue = 1;
			gauge.ScaleLinesMinorColor = Color.Blue;
			gauge.ScaleLinesMinorLength = 6;
			gauge.ScaleLinesInterColor = Color.Cyan;
			Bitmap bmp = Render(gauge);

			// 15 px per unit: five minor ticks between 0 and 6, the third one an inter tick.
			Assert.True(HasAt(bmp, Color.Blue, 25, 29));
			// The inter tick at unit 3 lies 45 px from x = 10.
			Assert.True(HasAt(bmp, Color.Cyan, 55, 29));
		}

		[Fact]
		public void StepsOfZeroOrLessAreIgnoredAndStepsAboveMaxValueCapped()
		{
			LinearGauge gauge = NewGauge(true);
			gauge.ScaleLinesMajorStepValue = 0;
			gauge.ScaleLinesMinorStepValue = -1;
			// These are the values left in place after the rejected assignments.
			Assert.Equal(50, gauge.ScaleLinesMajorStepValue);
			Assert.Equal(2, gauge.ScaleLinesMinorStepValue);

			gauge.ScaleLinesInterStepValue = 500;
			Assert.Equal(100, gauge.ScaleLinesInterStepValue);

			// A MaxValue of 0 caps no step to 0: 1.8 px per unit, major ticks every 25.
			gauge.MaxValue = 0;
			gauge.ScaleLinesMajorStepValue = 25;
			gauge.ScaleLinesMinorStepValue = 5;
			gauge.ScaleLinesMajorColor = Color.Blue;
			// From -100, a step of 25 at 1.8 px per unit is 45 px, so the first major tick after
			// the start lands at 10 + 45 = 55.
			Assert.True(HasAt(Render(gauge), Color.Blue, 55, 28));
		}

		[Fact]
		public void LabelStandsLeftAboveValueAndValueEndsWhereUnitBegins()
		{
			LinearGauge gauge = NewGauge(false);
			gauge.TextLabel = "Speed";
			gauge.Value = -88.88F;
			int valueLeft = LeftmostX(Render(gauge), Color.Magenta, 80, 90);
			gauge.TextUnit = "km/h";
			Bitmap bmp = Render(gauge);

			Assert.True(Has(bmp, Color.Magenta, new Rectangle(0, 50, 50, 28)));
			Assert.False(Has(bmp, Color.Magenta, new Rectangle(0, 80, 100, 10)));
			// Adding a unit moves the value's left edge more than 20 px leftwards, because the
			// value is right-aligned against the unit.
			Assert.True(LeftmostX(bmp, Color.Magenta, 80, 90) < valueLeft - 20);
		}

		[Fact]
		public void LabelWiderThanTheRoomIsShortened()
		{
			LinearGauge gauge = NewGauge(false);
			gauge.TextLabel = new string('W', 60);
			Bitmap bmp = Render(gauge);

			Assert.True(Has(bmp, Color.Magenta, new Rectangle(5, 50, 100, 28)));
			// The shortened label must stop before the last few pixels of the right edge.
			Assert.False(Has(bmp, Color.Magenta, new Rectangle(195, 50, 4, 28)));

			// No room at all between the borders leaves only the ellipsis.
			gauge.BorderLeft = 200;
			gauge.BorderRight = 200;
			Assert.True(Has(Render(gauge), Color.Magenta, new Rectangle(100, 50, 30, 28)));
		}

		[Fact]
		public void ResizeScalesPointerAgainstReferenceSize()
		{
			LinearGauge gauge = NewGauge(true);
			gauge.Size = new Size(400, 200);
			Bitmap bmp = Render(gauge);

			// Doubling the size roughly doubles the pointer's position from (97, 48).
			Assert.True(HasAt(bmp, Color.Lime, 196, 95));
			Assert.False(HasAt(bmp, Color.Lime, 97, 48));
		}

		[Fact]
		public void AppearanceSettingsRepaintWithTheNewLook()
		{
			LinearGauge gauge = NewGauge(true);
			gauge.BackColor = Color.Navy;
			gauge.BorderColor = Color.Yellow;
			gauge.BorderLeft = 40;
			gauge.PointerWidth = 30;
			Bitmap bmp = Render(gauge);

			// Flat fills are compared on exact ARGB values, while anti-aliased parts use the
			// tolerance in Has.
			Assert.Equal(Color.Yellow.ToArgb(), bmp.GetPixel(0, 50).ToArgb());
			Assert.Equal(Color.Navy.ToArgb(), bmp.GetPixel(20, 33).ToArgb());
			Assert.True(HasAt(bmp, Color.Red, 50, 33));
			Assert.True(HasAt(bmp, Color.Lime, 105, 50));
		}
	}
}
