/*
 * Draws an animated plasma on a canvas. Init precomputes two large sine tables and a 255-entry
 * palette, then places a 320 by 180 bitmap scaled up four times. On each timer tick, three offsets
 * move along sine and cosine curves, the blue and green channels of every palette entry shift, and
 * each pixel is coloured from the average of the two tables read at shifted positions. The edited
 * pixels are re-encoded into the same BitmapImage and re-added to the canvas on every tick. Init
 * must run before Start, because Init creates the timer that Start starts and Stop halts;
 * Start(time) ends the effect once the summed tick time passes time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Demoapp.Graphic;

namespace Demoapp.Effects
{
	/// <summary>
	/// The life cycle is Init, then Start, then Stop. The rendering state sits in instance fields
	/// shared by Init and the tick handler, and DispatcherTimer raises Tick on the dispatcher
	/// thread, so the handler can touch the canvas directly.
	/// </summary>
	public class Plasma : Effect
	{
		/// <summary>
		/// This is static so the instance field initializers below can use it. The bitmap is drawn
		/// at a quarter of 1280 by 720, and the ScaleTransform in Init enlarges it by this same
		/// factor, so the two stay in step only through this one value.
		/// </summary>
		private static int scaleFactor = 4;
		private EditableImage imageEdit;
		private Image imageScreen;
		private BitmapImage bmi;
		/// <summary>
		/// Palette of 255 colours with indices 0 to 254. createColor fills it, and every tick
		/// changes it in place, so the colours keep drifting while the effect runs and are only
		/// reset when Init runs again.
		/// </summary>
		private Color[] colorBase = new Color[255];
		private List<Rectangle> rectangles = new List<Rectangle>();
		/// <summary>
		/// With scaleFactor 4 these are 180 rows and 320 columns. They set the size of the edited
		/// bitmap and the bounds of the pixel loops in timer_Tick.
		/// </summary>
		private int plasmaHeight = 720 / scaleFactor;
		private int plasmaWidth = 1280 / scaleFactor;
		/// <summary>
		/// Each table holds (180*8) * (320*8) = 1440 * 2560 = 3,686,400 doubles, addressed as row *
		/// 2560 + column. The offsets added in timer_Tick keep every read inside it: the largest
		/// row read is 179 + 510 = 689 and the largest column is 319 + 510 = 829.
		/// </summary>
		private double[] plasma1 = new double[(720 / scaleFactor) * (1280 / scaleFactor) * 8 * 8];
		/// <summary>
		/// Same layout and size as plasma1, filled with a slower, flatter sine pattern, so the two
		/// blend into moving interference.
		/// </summary>
		private double[] plasma2 = new double[(720 / scaleFactor) * (1280 / scaleFactor) * 8 * 8];
		/// <summary>
		/// Animation phase. It advances by 0.05 per tick, is reset to zero by Init, and drives the
		/// three scroll offsets.
		/// </summary>
		private double degree = 0;	

		/// <summary>
		/// A zero timeToLive means no time limit until Start sets one.
		/// </summary>
		public Plasma()
		{
			this.timeToLive = 0;
			this.totaltime = 0;
		}

		/// <summary>
		/// Builds the tables, palette, bitmap and timer, but leaves the timer stopped. The height
		/// and width arguments are stored, while the bitmap size comes from the fixed plasma
		/// dimensions.
		/// </summary>
		public override void Init(int height, int width, Canvas canvas)
		{
			this.width = width;
			this.height = height;
			this.canvas = canvas;

			Random r = new Random(1242423234);

			// The palette must be filled before the first tick indexes it.
			createColor();

			// The outer variable y runs over 2560 columns and x over 1440 rows, so index = x *
			// 2560 + y stores x as the row. timer_Tick reads with the same row-times-2560 layout.
			for (int y = 0; y < plasmaWidth * 8; y++)
			{
				for (int x = 0; x < plasmaHeight * 8; x++)
				{
					int index = x * (plasmaWidth * 8) + y;

					// The inner product lies in [-1, 1], and sin of that stays within about
					// ±0.841. So plasma1 spans roughly 128 ± 106, that is 22 to 234.
					plasma1[index] = 128 + (128 - 2) * Math.Sin(Math.Sin(x * Math.PI / 120) * Math.Cos(y * Math.PI / 120));
					// Halving the inner product keeps it in [-0.5, 0.5], so plasma2 spans roughly
					// 67.6 to 188.4. The floored average of the two tables is therefore about 44
					// to 211, always a valid palette index.
					plasma2[index] = 128 + (128 - 2) * Math.Sin((Math.Sin(x * Math.PI / 50) * Math.Cos(y * Math.PI / 80)) / 2.0);
				}
			}

			// The 320 by 180 EditableImage is the pixel buffer that timer_Tick writes into. Its
			// encoded stream feeds one BitmapImage, which is reused on every tick and shown
			// through imageScreen.
			imageScreen = new Image();
			imageEdit = new EditableImage(plasmaWidth, plasmaHeight);
			// Scaling by scaleFactor on both axes makes the 320 by 180 image cover 1280 by 720 on
			// the canvas.
			ScaleTransform scale = new System.Windows.Media.ScaleTransform();
			scale.ScaleX = scaleFactor;
			scale.ScaleY = scaleFactor;
			bmi = new System.Windows.Media.Imaging.BitmapImage();
			bmi.SetSource(imageEdit.GetStream());
			imageScreen.Source = bmi;
			imageScreen.RenderTransform = scale;

			// Clearing first leaves the plasma image as the canvas's only child.
			canvas.Children.Clear();
			canvas.Children.Add(imageScreen);		

			degree = 0;
			// Each Init creates a fresh timer whose interval is DemoControl.tickLength
			// milliseconds. Nothing here starts it, so Start must follow.
			timer = new System.Windows.Threading.DispatcherTimer();
			timer.Interval = new TimeSpan(0, 0, 0, 0, DemoControl.tickLength);
			timer.Tick += new EventHandler(timer_Tick);
		}

		/// <summary>
		/// Per-tick render. It checks the time limit, advances the phase, shifts the palette, fills
		/// every pixel, then pushes the encoded bitmap back onto the canvas.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			// Adds the nominal interval, not the measured elapsed time, so a tick that arrives
			// late still counts as exactly one interval toward the limit.
			totaltime += timer.Interval.TotalMilliseconds;

			// A zero timeToLive, as set by Start(), disables the limit. Otherwise the first tick
			// that takes totaltime past it stops the effect and returns without drawing.
			if (timeToLive != 0 && timeToLive < totaltime)
			{
				Stop();
				return;
			}

			degree += 0.05;

			// The offsets move at different speeds (degree/5, degree/2, degree) and stay in range:
			// x1 in 10..330, x2 in 10..510, y1 in 0..240. On the first tick, degree is 0.05, so x1
			// = floor(170 + 0.99995*160) = 329, x2 = floor(260 + 0.025*250) = 266 and y1 =
			// floor(120 + 0.04998*120) = 125.
			int x1 = (int)Math.Floor(170 + Math.Cos(degree / 5) * 160);
			int x2 = (int)Math.Floor(260 + Math.Sin(degree / 2) * 250);
			int y1 = (int)Math.Floor(120 + Math.Sin(degree) * 120);

			// Changes every palette entry in place, which works because Color is a struct stored
			// directly in the array element. Blue rises by 3 modulo 255, so 1 becomes 4, then 7.
			// Green falls by 2; once negative, the C# remainder stays negative and the default
			// unchecked byte cast wraps it, so 0 becomes -2 and is stored as 254.
			for (int i = 0; i < 255; i++)
			{
				colorBase[i].B = (byte)((colorBase[i].B + 3) % 255);
				colorBase[i].G = (byte)((colorBase[i].G - 2) % 255);
			}
			
			// Walks from the last column and row down to zero. Each pixel reads plasma1 and
			// plasma2 from windows whose top-left corners move with the offsets.
			for (int x = plasmaWidth - 1; x >= 0; x--)
			{
				for (int y = plasmaHeight - 1; y >= 0; y--)
				{
					// The plasma1 window starts at row x2, column y1, and the plasma2 window at
					// row x1, column x2. With the first-tick offsets, pixel (0, 0) reads
					// plasma1[266*2560 + 125] = plasma1[681085] and plasma2[329*2560 + 266] =
					// plasma2[842506].
					int index1 = (y + x2) * (plasmaWidth * 8) + (x + y1);
					int index2 = (y + x1) * (plasmaWidth * 8) + (x + x2);

					// The floored average of the two samples is the palette index. Because the
					// palette was already shifted this tick, the same table values give new
					// colours in each frame even where the windows barely move.
					imageEdit.SetPixel(x, y, colorBase[(int)Math.Floor((plasma1[index1] + plasma2[index2]) / 2.0)]);
				}
			}

			// Re-encodes the edited pixels into the same BitmapImage and assigns it as the source
			// again, so the new frame is what the canvas shows.
			bmi.SetSource(imageEdit.GetStream());
			imageScreen.Source = bmi;

			// Clearing and re-adding leaves imageScreen as the only child, whatever else was
			// placed on the canvas between ticks. InvalidateArrange then asks for a new layout
			// pass.
			canvas.Children.Clear();
			canvas.Children.Add(imageScreen);

			canvas.InvalidateArrange();
		}

		/// <summary>
		/// Runs with no time limit, until Stop is called.
		/// </summary>
		public override void Start()
		{
			Start(0);
		}

		/// <summary>
		/// Resets the elapsed total so each Start measures time from zero. The timer field is only
		/// created by Init, so Init must come before any Start.
		/// </summary>
		public override void Start(double time)
		{
			running = true;
			timeToLive = time;
			totaltime = 0;

			timer.Start();
		}

		/// <summary>
		/// Halts the timer and empties the canvas, which removes the plasma image. timer_Tick calls
		/// this when the time limit passes. The canvas check lets Stop run before Init has assigned
		/// canvas and created the timer.
		/// </summary>
		public override void Stop()
		{
			if (canvas != null)
			{
				timer.Stop();
				canvas.Children.Clear();
			}

			running = false;
		}

		/// <summary>
		/// Sets all 255 palette entries one by one, each fully opaque. timer_Tick only picks
		/// entries in about 44 to 211, but its per-tick channel shift changes every entry,
		/// including those never shown.
		/// </summary>
		private void createColor()
		{
			colorBase[0] = new Color() { A = 255, B = 1, R = 0, G = 0 };
			colorBase[1] = new Color() { A = 255, B = 2, R = 0, G = 0 };
			colorBase[2] = new Color() { A = 255, B = 4, R = 0, G = 0 };
			colorBase[3] = new Color() { A = 255, B = 5, R = 1, G = 1 };
			colorBase[4] = new Color() { A = 255, B = 7, R = 1, G = 1 };
			colorBase[5] = new Color() { A = 255, B = 8, R = 1, G = 1 };
			colorBase[6] = new Color() { A = 255, B = 10, R = 1, G = 1 };
			colorBase[7] = new Color() { A = 255, B = 11, R = 2, G = 2 };
			colorBase[8] = new Color() { A = 255, B = 12, R = 2, G = 2 };
			colorBase[9] = new Color() { A = 255, B = 14, R = 2, G = 2 };
			colorBase[10] = new Color() { A = 255, B = 15, R = 3, G = 3 };
			colorBase[11] = new Color() { A = 255, B = 17, R = 3, G = 3 };
			colorBase[12] = new Color() { A = 255, B = 18, R = 3, G = 3 };
			colorBase[13] = new Color() { A = 255, B = 20, R = 3, G = 3 };
			colorBase[14] = new Color() { A = 255, B = 21, R = 4, G = 4 };
			colorBase[15] = new Color() { A = 255, B = 22, R = 4, G = 4 };
			colorBase[16] = new Color() { A = 255, B = 24, R = 4, G = 4 };
			colorBase[17] = new Color() { A = 255, B = 25, R = 5, G = 5 };
			colorBase[18] = new Color() { A = 255, B = 27, R = 5, G = 5 };
			colorBase[19] = new Color() { A = 255, B = 28, R = 5, G = 5 };
			colorBase[20] = new Color() { A = 255, B = 30, R = 5, G = 5 };
			colorBase[21] = new Color() { A = 255, B = 31, R = 6, G = 6 };
			colorBase[22] = new Color() { A = 255, B = 32, R = 6, G = 6 };
			colorBase[23] = new Color() { A = 255, B = 34, R = 6, G = 6 };
			colorBase[24] = new Color() { A = 255, B = 35, R = 7, G = 7 };
			colorBase[25] = new Color() { A = 255, B = 37, R = 7, G = 7 };
			colorBase[26] = new Color() { A = 255, B = 38, R = 7, G = 7 };
			colorBase[27] = new Color() { A = 255, B = 40, R = 7, G = 7 };
			colorBase[28] = new Color() { A = 255, B = 41, R = 8, G = 8 };
			colorBase[29] = new Color() { A = 255, B = 42, R = 8, G = 8 };
			colorBase[30] = new Color() { A = 255, B = 44, R = 8, G = 8 };
			colorBase[31] = new Color() { A = 255, B = 45, R = 9, G = 9 };
			colorBase[32] = new Color() { A = 255, B = 47, R = 9, G = 9 };
			colorBase[33] = new Color() { A = 255, B = 48, R = 9, G = 9 };
			colorBase[34] = new Color() { A = 255, B = 50, R = 9, G = 9 };
			colorBase[35] = new Color() { A = 255, B = 51, R = 10, G = 10 };
			colorBase[36] = new Color() { A = 255, B = 53, R = 10, G = 10 };
			colorBase[37] = new Color() { A = 255, B = 54, R = 10, G = 10 };
			colorBase[38] = new Color() { A = 255, B = 55, R = 11, G = 11 };
			colorBase[39] = new Color() { A = 255, B = 57, R = 11, G = 11 };
			colorBase[40] = new Color() { A = 255, B = 58, R = 11, G = 11 };
			colorBase[41] = new Color() { A = 255, B = 60, R = 11, G = 11 };
			colorBase[42] = new Color() { A = 255, B = 61, R = 12, G = 12 };
			colorBase[43] = new Color() { A = 255, B = 63, R = 12, G = 12 };
			colorBase[44] = new Color() { A = 255, B = 64, R = 12, G = 12 };
			colorBase[45] = new Color() { A = 255, B = 65, R = 13, G = 13 };
			colorBase[46] = new Color() { A = 255, B = 67, R = 13, G = 13 };
			colorBase[47] = new Color() { A = 255, B = 68, R = 13, G = 13 };
			colorBase[48] = new Color() { A = 255, B = 70, R = 13, G = 13 };
			colorBase[49] = new Color() { A = 255, B = 71, R = 14, G = 14 };
			colorBase[50] = new Color() { A = 255, B = 73, R = 14, G = 14 };
			colorBase[51] = new Color() { A = 255, B = 74, R = 14, G = 14 };
			colorBase[52] = new Color() { A = 255, B = 75, R = 15, G = 15 };
			colorBase[53] = new Color() { A = 255, B = 77, R = 15, G = 15 };
			colorBase[54] = new Color() { A = 255, B = 78, R = 15, G = 15 };
			colorBase[55] = new Color() { A = 255, B = 80, R = 15, G = 15 };
			colorBase[56] = new Color() { A = 255, B = 81, R = 16, G = 16 };
			colorBase[57] = new Color() { A = 255, B = 83, R = 16, G = 16 };
			colorBase[58] = new Color() { A = 255, B = 84, R = 16, G = 16 };
			colorBase[59] = new Color() { A = 255, B = 85, R = 17, G = 17 };
			colorBase[60] = new Color() { A = 255, B = 87, R = 17, G = 17 };
			colorBase[61] = new Color() { A = 255, B = 88, R = 17, G = 17 };
			colorBase[62] = new Color() { A = 255, B = 90, R = 17, G = 17 };
			colorBase[63] = new Color() { A = 255, B = 91, R = 18, G = 18 };
			colorBase[64] = new Color() { A = 255, B = 93, R = 18, G = 18 };
			colorBase[65] = new Color() { A = 255, B = 94, R = 18, G = 18 };
			colorBase[66] = new Color() { A = 255, B = 95, R = 19, G = 19 };
			colorBase[67] = new Color() { A = 255, B = 97, R = 19, G = 19 };
			colorBase[68] = new Color() { A = 255, B = 98, R = 19, G = 19 };
			colorBase[69] = new Color() { A = 255, B = 100, R = 19, G = 19 };
			colorBase[70] = new Color() { A = 255, B = 101, R = 20, G = 20 };
			colorBase[71] = new Color() { A = 255, B = 103, R = 20, G = 20 };
			colorBase[72] = new Color() { A = 255, B = 104, R = 20, G = 20 };
			colorBase[73] = new Color() { A = 255, B = 106, R = 21, G = 21 };
			colorBase[74] = new Color() { A = 255, B = 101, R = 24, G = 20 };
			colorBase[75] = new Color() { A = 255, B = 97, R = 28, G = 20 };
			colorBase[76] = new Color() { A = 255, B = 93, R = 32, G = 19 };
			colorBase[77] = new Color() { A = 255, B = 89, R = 35, G = 19 };
			colorBase[78] = new Color() { A = 255, B = 85, R = 39, G = 19 };
			colorBase[79] = new Color() { A = 255, B = 81, R = 43, G = 18 };
			colorBase[80] = new Color() { A = 255, B = 77, R = 46, G = 18 };
			colorBase[81] = new Color() { A = 255, B = 73, R = 50, G = 18 };
			colorBase[82] = new Color() { A = 255, B = 69, R = 54, G = 17 };
			colorBase[83] = new Color() { A = 255, B = 65, R = 57, G = 17 };
			colorBase[84] = new Color() { A = 255, B = 61, R = 61, G = 17 };
			colorBase[85] = new Color() { A = 255, B = 57, R = 65, G = 16 };
			colorBase[86] = new Color() { A = 255, B = 53, R = 69, G = 16 };
			colorBase[87] = new Color() { A = 255, B = 49, R = 72, G = 16 };
			colorBase[88] = new Color() { A = 255, B = 45, R = 76, G = 15 };
			colorBase[89] = new Color() { A = 255, B = 41, R = 80, G = 15 };
			colorBase[90] = new Color() { A = 255, B = 37, R = 83, G = 15 };
			colorBase[91] = new Color() { A = 255, B = 33, R = 87, G = 14 };
			colorBase[92] = new Color() { A = 255, B = 29, R = 91, G = 14 };
			colorBase[93] = new Color() { A = 255, B = 25, R = 94, G = 14 };
			colorBase[94] = new Color() { A = 255, B = 21, R = 98, G = 13 };
			colorBase[95] = new Color() { A = 255, B = 17, R = 102, G = 13 };
			colorBase[96] = new Color() { A = 255, B = 13, R = 106, G = 13 };
			colorBase[97] = new Color() { A = 255, B = 13, R = 102, G = 16 };
			colorBase[98] = new Color() { A = 255, B = 14, R = 98, G = 19 };
			colorBase[99] = new Color() { A = 255, B = 15, R = 94, G = 23 };
			colorBase[100] = new Color() { A = 255, B = 16, R = 90, G = 26 };
			colorBase[101] = new Color() { A = 255, B = 17, R = 86, G = 30 };
			colorBase[102] = new Color() { A = 255, B = 17, R = 82, G = 33 };
			colorBase[103] = new Color() { A = 255, B = 18, R = 78, G = 37 };
			colorBase[104] = new Color() { A = 255, B = 19, R = 74, G = 40 };
			colorBase[105] = new Color() { A = 255, B = 20, R = 70, G = 44 };
			colorBase[106] = new Color() { A = 255, B = 21, R = 66, G = 47 };
			colorBase[107] = new Color() { A = 255, B = 21, R = 63, G = 51 };
			colorBase[108] = new Color() { A = 255, B = 22, R = 59, G = 54 };
			colorBase[109] = new Color() { A = 255, B = 23, R = 55, G = 58 };
			colorBase[110] = new Color() { A = 255, B = 24, R = 51, G = 61 };
			colorBase[111] = new Color() { A = 255, B = 25, R = 47, G = 65 };
			colorBase[112] = new Color() { A = 255, B = 25, R = 43, G = 68 };
			colorBase[113] = new Color() { A = 255, B = 26, R = 39, G = 72 };
			colorBase[114] = new Color() { A = 255, B = 27, R = 35, G = 75 };
			colorBase[115] = new Color() { A = 255, B = 28, R = 31, G = 79 };
			colorBase[116] = new Color() { A = 255, B = 29, R = 27, G = 82 };
			colorBase[117] = new Color() { A = 255, B = 30, R = 24, G = 86 };
			colorBase[118] = new Color() { A = 255, B = 30, R = 24, G = 86 };
			colorBase[119] = new Color() { A = 255, B = 30, R = 25, G = 86 };
			colorBase[120] = new Color() { A = 255, B = 30, R = 26, G = 86 };
			colorBase[121] = new Color() { A = 255, B = 30, R = 27, G = 86 };
			colorBase[122] = new Color() { A = 255, B = 30, R = 27, G = 86 };
			colorBase[123] = new Color() { A = 255, B = 30, R = 28, G = 86 };
			colorBase[124] = new Color() { A = 255, B = 31, R = 29, G = 86 };
			colorBase[125] = new Color() { A = 255, B = 31, R = 30, G = 86 };
			colorBase[126] = new Color() { A = 255, B = 31, R = 30, G = 86 };
			colorBase[127] = new Color() { A = 255, B = 31, R = 31, G = 86 };
			colorBase[128] = new Color() { A = 255, B = 31, R = 32, G = 86 };
			colorBase[129] = new Color() { A = 255, B = 31, R = 33, G = 87 };
			colorBase[130] = new Color() { A = 255, B = 31, R = 33, G = 87 };
			colorBase[131] = new Color() { A = 255, B = 32, R = 34, G = 87 };
			colorBase[132] = new Color() { A = 255, B = 32, R = 35, G = 87 };
			colorBase[133] = new Color() { A = 255, B = 32, R = 36, G = 87 };
			colorBase[134] = new Color() { A = 255, B = 32, R = 36, G = 87 };
			colorBase[135] = new Color() { A = 255, B = 32, R = 37, G = 87 };
			colorBase[136] = new Color() { A = 255, B = 32, R = 38, G = 87 };
			colorBase[137] = new Color() { A = 255, B = 32, R = 39, G = 87 };
			colorBase[138] = new Color() { A = 255, B = 33, R = 39, G = 87 };
			colorBase[139] = new Color() { A = 255, B = 33, R = 40, G = 87 };
			colorBase[140] = new Color() { A = 255, B = 33, R = 41, G = 87 };
			colorBase[141] = new Color() { A = 255, B = 33, R = 42, G = 88 };
			colorBase[142] = new Color() { A = 255, B = 33, R = 42, G = 88 };
			colorBase[143] = new Color() { A = 255, B = 33, R = 43, G = 88 };
			colorBase[144] = new Color() { A = 255, B = 33, R = 44, G = 88 };
			colorBase[145] = new Color() { A = 255, B = 34, R = 45, G = 88 };
			colorBase[146] = new Color() { A = 255, B = 34, R = 45, G = 88 };
			colorBase[147] = new Color() { A = 255, B = 34, R = 46, G = 88 };
			colorBase[148] = new Color() { A = 255, B = 34, R = 47, G = 88 };
			colorBase[149] = new Color() { A = 255, B = 34, R = 48, G = 88 };
			colorBase[150] = new Color() { A = 255, B = 34, R = 48, G = 88 };
			colorBase[151] = new Color() { A = 255, B = 34, R = 49, G = 88 };
			colorBase[152] = new Color() { A = 255, B = 35, R = 50, G = 88 };
			colorBase[153] = new Color() { A = 255, B = 35, R = 51, G = 89 };
			colorBase[154] = new Color() { A = 255, B = 35, R = 51, G = 89 };
			colorBase[155] = new Color() { A = 255, B = 35, R = 52, G = 89 };
			colorBase[156] = new Color() { A = 255, B = 35, R = 53, G = 89 };
			colorBase[157] = new Color() { A = 255, B = 35, R = 54, G = 89 };
			colorBase[158] = new Color() { A = 255, B = 35, R = 54, G = 89 };
			colorBase[159] = new Color() { A = 255, B = 36, R = 55, G = 89 };
			colorBase[160] = new Color() { A = 255, B = 36, R = 56, G = 89 };
			colorBase[161] = new Color() { A = 255, B = 36, R = 57, G = 89 };
			colorBase[162] = new Color() { A = 255, B = 36, R = 57, G = 89 };
			colorBase[163] = new Color() { A = 255, B = 36, R = 58, G = 89 };
			colorBase[164] = new Color() { A = 255, B = 36, R = 59, G = 89 };
			colorBase[165] = new Color() { A = 255, B = 37, R = 60, G = 90 };
			colorBase[166] = new Color() { A = 255, B = 36, R = 59, G = 91 };
			colorBase[167] = new Color() { A = 255, B = 36, R = 58, G = 93 };
			colorBase[168] = new Color() { A = 255, B = 36, R = 57, G = 95 };
			colorBase[169] = new Color() { A = 255, B = 36, R = 57, G = 97 };
			colorBase[170] = new Color() { A = 255, B = 36, R = 56, G = 99 };
			colorBase[171] = new Color() { A = 255, B = 36, R = 55, G = 101 };
			colorBase[172] = new Color() { A = 255, B = 36, R = 55, G = 102 };
			colorBase[173] = new Color() { A = 255, B = 36, R = 54, G = 104 };
			colorBase[174] = new Color() { A = 255, B = 35, R = 53, G = 106 };
			colorBase[175] = new Color() { A = 255, B = 35, R = 53, G = 108 };
			colorBase[176] = new Color() { A = 255, B = 35, R = 52, G = 110 };
			colorBase[177] = new Color() { A = 255, B = 35, R = 51, G = 112 };
			colorBase[178] = new Color() { A = 255, B = 35, R = 51, G = 114 };
			colorBase[179] = new Color() { A = 255, B = 35, R = 50, G = 115 };
			colorBase[180] = new Color() { A = 255, B = 35, R = 49, G = 117 };
			colorBase[181] = new Color() { A = 255, B = 35, R = 49, G = 119 };
			colorBase[182] = new Color() { A = 255, B = 34, R = 48, G = 121 };
			colorBase[183] = new Color() { A = 255, B = 34, R = 47, G = 123 };
			colorBase[184] = new Color() { A = 255, B = 34, R = 47, G = 125 };
			colorBase[185] = new Color() { A = 255, B = 34, R = 46, G = 127 };
			colorBase[186] = new Color() { A = 255, B = 34, R = 45, G = 128 };
			colorBase[187] = new Color() { A = 255, B = 34, R = 45, G = 130 };
			colorBase[188] = new Color() { A = 255, B = 34, R = 44, G = 132 };
			colorBase[189] = new Color() { A = 255, B = 34, R = 43, G = 134 };
			colorBase[190] = new Color() { A = 255, B = 33, R = 43, G = 136 };
			colorBase[191] = new Color() { A = 255, B = 33, R = 42, G = 138 };
			colorBase[192] = new Color() { A = 255, B = 33, R = 41, G = 140 };
			colorBase[193] = new Color() { A = 255, B = 33, R = 41, G = 141 };
			colorBase[194] = new Color() { A = 255, B = 33, R = 40, G = 143 };
			colorBase[195] = new Color() { A = 255, B = 33, R = 39, G = 145 };
			colorBase[196] = new Color() { A = 255, B = 33, R = 39, G = 147 };
			colorBase[197] = new Color() { A = 255, B = 33, R = 38, G = 149 };
			colorBase[198] = new Color() { A = 255, B = 32, R = 37, G = 151 };
			colorBase[199] = new Color() { A = 255, B = 32, R = 37, G = 153 };
			colorBase[200] = new Color() { A = 255, B = 32, R = 36, G = 154 };
			colorBase[201] = new Color() { A = 255, B = 32, R = 35, G = 156 };
			colorBase[202] = new Color() { A = 255, B = 32, R = 35, G = 158 };
			colorBase[203] = new Color() { A = 255, B = 32, R = 34, G = 160 };
			colorBase[204] = new Color() { A = 255, B = 32, R = 33, G = 162 };
			colorBase[205] = new Color() { A = 255, B = 32, R = 33, G = 164 };
			colorBase[206] = new Color() { A = 255, B = 31, R = 32, G = 166 };
			colorBase[207] = new Color() { A = 255, B = 31, R = 31, G = 167 };
			colorBase[208] = new Color() { A = 255, B = 31, R = 31, G = 169 };
			colorBase[209] = new Color() { A = 255, B = 31, R = 30, G = 171 };
			colorBase[210] = new Color() { A = 255, B = 31, R = 29, G = 173 };
			colorBase[211] = new Color() { A = 255, B = 31, R = 28, G = 175 };
			colorBase[212] = new Color() { A = 255, B = 31, R = 28, G = 177 };
			colorBase[213] = new Color() { A = 255, B = 31, R = 27, G = 178 };
			colorBase[214] = new Color() { A = 255, B = 30, R = 26, G = 180 };
			colorBase[215] = new Color() { A = 255, B = 30, R = 26, G = 182 };
			colorBase[216] = new Color() { A = 255, B = 30, R = 25, G = 184 };
			colorBase[217] = new Color() { A = 255, B = 30, R = 24, G = 186 };
			colorBase[218] = new Color() { A = 255, B = 30, R = 24, G = 188 };
			colorBase[219] = new Color() { A = 255, B = 30, R = 23, G = 190 };
			colorBase[220] = new Color() { A = 255, B = 30, R = 22, G = 191 };
			colorBase[221] = new Color() { A = 255, B = 30, R = 22, G = 193 };
			colorBase[222] = new Color() { A = 255, B = 29, R = 21, G = 195 };
			colorBase[223] = new Color() { A = 255, B = 29, R = 20, G = 197 };
			colorBase[224] = new Color() { A = 255, B = 29, R = 20, G = 199 };
			colorBase[225] = new Color() { A = 255, B = 29, R = 19, G = 201 };
			colorBase[226] = new Color() { A = 255, B = 29, R = 18, G = 203 };
			colorBase[227] = new Color() { A = 255, B = 29, R = 18, G = 204 };
			colorBase[228] = new Color() { A = 255, B = 29, R = 17, G = 206 };
			colorBase[229] = new Color() { A = 255, B = 29, R = 16, G = 208 };
			colorBase[230] = new Color() { A = 255, B = 28, R = 16, G = 210 };
			colorBase[231] = new Color() { A = 255, B = 28, R = 15, G = 212 };
			colorBase[232] = new Color() { A = 255, B = 28, R = 14, G = 214 };
			colorBase[233] = new Color() { A = 255, B = 28, R = 14, G = 216 };
			colorBase[234] = new Color() { A = 255, B = 28, R = 13, G = 217 };
			colorBase[235] = new Color() { A = 255, B = 28, R = 12, G = 219 };
			colorBase[236] = new Color() { A = 255, B = 28, R = 12, G = 221 };
			colorBase[237] = new Color() { A = 255, B = 28, R = 11, G = 223 };
			colorBase[238] = new Color() { A = 255, B = 27, R = 10, G = 225 };
			colorBase[239] = new Color() { A = 255, B = 27, R = 10, G = 227 };
			colorBase[240] = new Color() { A = 255, B = 27, R = 9, G = 229 };
			colorBase[241] = new Color() { A = 255, B = 27, R = 8, G = 230 };
			colorBase[242] = new Color() { A = 255, B = 27, R = 8, G = 232 };
			colorBase[243] = new Color() { A = 255, B = 27, R = 7, G = 234 };
			colorBase[244] = new Color() { A = 255, B = 27, R = 6, G = 236 };
			colorBase[245] = new Color() { A = 255, B = 27, R = 6, G = 238 };
			colorBase[246] = new Color() { A = 255, B = 26, R = 5, G = 240 };
			colorBase[247] = new Color() { A = 255, B = 26, R = 4, G = 242 };
			colorBase[248] = new Color() { A = 255, B = 26, R = 4, G = 243 };
			colorBase[249] = new Color() { A = 255, B = 26, R = 3, G = 245 };
			colorBase[250] = new Color() { A = 255, B = 26, R = 2, G = 247 };
			colorBase[251] = new Color() { A = 255, B = 26, R = 2, G = 249 };
			colorBase[252] = new Color() { A = 255, B = 26, R = 1, G = 251 };
			colorBase[253] = new Color() { A = 255, B = 26, R = 0, G = 253 };
			colorBase[254] = new Color() { A = 255, B = 0, R = 0, G = 0 };
		}
	}
}
