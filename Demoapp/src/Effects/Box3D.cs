/*
 * Builds a 146-point 3D figure from a flat table of x, y, z triples and shows each point as an
 * orange circle on a canvas, then spins it on a dispatcher timer. Init scales every triple by 5,
 * creates one circle per point and creates the timer, so it has to run before Start. On each tick
 * every point is rotated from its stored, unchanged coordinates by its own angle set, and its
 * circle is moved and resized so that circles with a larger rotated z are drawn bigger. Ticks add
 * up elapsed time, and Stop runs by itself once a nonzero time limit is passed.
 */
using System;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Demoapp.Effects
{
    public class Box3D : Effect
    {

        static int lineLength = 10;
        static int lineSkip = 20;//lineLength*2
        /// <summary>
        /// Number of points drawn. It sizes the point arrays and sets the loop counts, and the
        /// shape table holds exactly three values per point (146 × 3 = 438), so changing this needs
        /// a table of matching length.
        /// </summary>
        static int lineAmount = 146;

        /// <summary>
        /// One drawn point: x, y and z are model coordinates already scaled by 5 in Init and never
        /// written afterwards, deg is this point's own rotation angles, and ellipse is the circle
        /// that shows it. Because it is a struct, the tick changes it through pointsOriginal[i]
        /// directly, since changes made to a local copy would not be written back.
        /// </summary>
        struct LinePoint
        {
            public double x;
            public double y;
            public double z;
            public Deg deg;

            public Ellipse ellipse;
        }
        /// <summary>
        /// Element i is built from the triple shape[3i], shape[3i+1], shape[3i+2].
        /// </summary>
        LinePoint[] pointsOriginal = new LinePoint[lineAmount];
        Point[] pointsTranslate = new Point[lineAmount * 3];

        /// <summary>
        /// Triple of doubles used both as rotation angles in radians and as a 3D point passed into
        /// and returned from the rotate methods.
        /// </summary>
        struct Deg
        {
            public double x;
            public double y;
            public double z;
        }
        Line[] rollLines = new Line[lineAmount * lineLength];
        Deg[] rollBack = new Deg[lineAmount * lineLength];
        int rollBackPosition = 0;


        int transferX = 0;
        int transferY = 0;
        double speedX = 5;
        double speedY = 5;
        double degree = 0;

        bool readyToRoll = true;

        /// <summary>
        /// Flat model table of x, y, z triples, one per point, which Init reads three values at a
        /// time.
        /// </summary>
        double[] shape;
        Random rnd;
        /// <summary>
        /// Only fills the model table. No circles or timer exist until Init runs.
        /// </summary>
        public Box3D()
        {
            shape = new double[438];


            
            shape[0] = 0.376512; shape[1] = 0.376512; shape[2] = -0.784959; 
            shape[3] = 0.376512; shape[4] = -0.376512; shape[5] = -0.784959; 
            shape[6] = -0.376512; shape[7] = -0.376512; shape[8] = -0.784959; 
            shape[9] = -0.376512; shape[10] = 0.376512; shape[11] = -0.784959; 
            shape[12] = 0.740319; shape[13] = 0.740318; shape[14] = 1.164491; 
            shape[15] = 0.740318; shape[16] = -0.740319; shape[17] = 1.164491; 
            shape[18] = -0.740319; shape[19] = -0.740318; shape[20] = 1.164491; 
            shape[21] = -0.740318; shape[22] = 0.740318; shape[23] = 1.164491; 
            shape[24] = -1.0; shape[25] = -1.0; shape[26] = 2.7; 
            shape[27] = -1.0; shape[28] = 1.0; shape[29] = 2.7; 
            shape[30] = 0.999999; shape[31] = -1.000001; shape[32] = 2.7; 
            shape[33] = 1.0; shape[34] = 0.999999; shape[35] = 2.7; 
            shape[36] = 0.999999; shape[37] = -0.447888; shape[38] = 4.3; 
            shape[39] = 1.0; shape[40] = 0.415103; shape[41] = 4.3; 
            shape[42] = -1.0; shape[43] = 0.415103; shape[44] = 4.3; 
            shape[45] = -1.0; shape[46] = -0.447887; shape[47] = 4.3; 
            shape[48] = -3.1; shape[49] = 0.665322; shape[50] = 2.939149; 
            shape[51] = -3.1; shape[52] = -0.665321; shape[53] = 2.939149; 
            shape[54] = -3.1; shape[55] = -0.276177; shape[56] = 4.060852; 
            shape[57] = -3.1; shape[58] = 0.276177; shape[59] = 4.060852; 
            shape[60] = 3.099999; shape[61] = -0.665323; shape[62] = 2.939149; 
            shape[63] = 3.100001; shape[64] = 0.66532; shape[65] = 2.939149; 
            shape[66] = 3.100001; shape[67] = 0.66532; shape[68] = 4.060852; 
            shape[69] = 3.099999; shape[70] = -0.665323; shape[71] = 4.060852; 
            shape[72] = 4.9; shape[73] = -0.270088; shape[74] = 4.178479; 
            shape[75] = 4.900001; shape[76] = 0.270084; shape[77] = 4.178479; 
            shape[78] = 4.900001; shape[79] = 0.270084; shape[80] = 4.652996; 
            shape[81] = 4.9; shape[82] = -0.270088; shape[83] = 4.652996; 
            shape[84] = -4.9; shape[85] = 0.112113; shape[86] = 4.178479; 
            shape[87] = -4.900001; shape[88] = -0.112114; shape[89] = 4.178479; 
            shape[90] = -4.900001; shape[91] = -0.112114; shape[92] = 4.652996; 
            shape[93] = -4.9; shape[94] = 0.112113; shape[95] = 4.652996; 
            shape[96] = -1.0; shape[97] = 0.153728; shape[98] = 9.3; 
            shape[99] = -1.0; shape[100] = -0.153729; shape[101] = 9.3; 
            shape[102] = 0.999999; shape[103] = -0.153729; shape[104] = 9.3; 
            shape[105] = 1.0; shape[106] = 0.153728; shape[107] = 9.3; 
            shape[108] = 0.610826; shape[109] = -0.153729; shape[110] = 14.4; 
            shape[111] = 0.610827; shape[112] = 0.153728; shape[113] = 14.4; 
            shape[114] = -0.610827; shape[115] = 0.153728; shape[116] = 14.4; 
            shape[117] = -0.610827; shape[118] = -0.153729; shape[119] = 14.4; 
            shape[120] = -1.0; shape[121] = -0.153729; shape[122] = 4.9; 
            shape[123] = -1.0; shape[124] = 0.153728; shape[125] = 4.9; 
            shape[126] = 0.999999; shape[127] = -0.153729; shape[128] = 4.9; 
            shape[129] = 1.0; shape[130] = 0.153728; shape[131] = 4.9; 
            shape[132] = -0.297964; shape[133] = 0.153728; shape[134] = 17.1; 
            shape[135] = -0.297964; shape[136] = -0.153729; shape[137] = 17.1; 
            shape[138] = 0.297964; shape[139] = -0.153729; shape[140] = 17.1; 
            shape[141] = 0.297964; shape[142] = 0.153728; shape[143] = 17.1; 
            shape[144] = -0.740319; shape[145] = -0.740318; shape[146] = 2.352836; 
            shape[147] = -0.740318; shape[148] = 0.740318; shape[149] = 2.352836; 
            shape[150] = 0.740318; shape[151] = -0.740319; shape[152] = 2.352836; 
            shape[153] = 0.740319; shape[154] = 0.740318; shape[155] = 2.352836; 
            shape[156] = -0.550793; shape[157] = -0.550793; shape[158] = -1.190284; 
            shape[159] = -0.550793; shape[160] = 0.550794; shape[161] = -1.190284; 
            shape[162] = 0.550793; shape[163] = -0.550793; shape[164] = -1.190284; 
            shape[165] = 0.550793; shape[166] = 0.550793; shape[167] = -1.190284; 
            shape[168] = 0.550793; shape[169] = 0.550793; shape[170] = -1.490284; 
            shape[171] = 0.550793; shape[172] = -0.550793; shape[173] = -1.490284; 
            shape[174] = -0.550793; shape[175] = 0.550794; shape[176] = -1.490284; 
            shape[177] = -0.550793; shape[178] = -0.550793; shape[179] = -1.490284; 
            shape[180] = -0.374951; shape[181] = 0.374951; shape[182] = -1.790284; 
            shape[183] = -0.374951; shape[184] = -0.374951; shape[185] = -1.790284; 
            shape[186] = 0.374951; shape[187] = -0.374951; shape[188] = -1.790284; 
            shape[189] = 0.374951; shape[190] = 0.374951; shape[191] = -1.790284; 
            shape[192] = 1.0; shape[193] = 0.740289; shape[194] = 3.988; 
            shape[195] = 0.999999; shape[196] = -0.644461; shape[197] = 3.988; 
            shape[198] = -1.0; shape[199] = 0.740289; shape[200] = 3.988; 
            shape[201] = -1.0; shape[202] = -0.644461; shape[203] = 3.988; 
            shape[204] = -3.1; shape[205] = -0.35206; shape[206] = 3.842119; 
            shape[207] = -3.1; shape[208] = 0.35206; shape[209] = 3.842119; 
            shape[210] = 3.100001; shape[211] = 0.66532; shape[212] = 3.842119; 
            shape[213] = 3.099999; shape[214] = -0.665323; shape[215] = 3.842119; 
            shape[216] = 4.900001; shape[217] = 0.270084; shape[218] = 4.560466; 
            shape[219] = 4.9; shape[220] = -0.270088; shape[221] = 4.560466; 
            shape[222] = -4.900001; shape[223] = -0.112114; shape[224] = 4.560465; 
            shape[225] = -4.9; shape[226] = 0.112113; shape[227] = 4.560465; 
            shape[228] = 0.376512; shape[229] = 0.0; shape[230] = -0.784959; 
            shape[231] = -0.376512; shape[232] = 0.0; shape[233] = -0.784959; 
            shape[234] = 0.740318; shape[235] = 0.0; shape[236] = 1.164491; 
            shape[237] = -0.740319; shape[238] = 0.0; shape[239] = 1.164491; 
            shape[240] = -1.0; shape[241] = 0.0; shape[242] = 2.7; 
            shape[243] = 1.0; shape[244] = -0.000001; shape[245] = 2.7; 
            shape[246] = 1.0; shape[247] = -0.016393; shape[248] = 4.3; 
            shape[249] = -1.0; shape[250] = -0.016392; shape[251] = 4.3; 
            shape[252] = -3.1; shape[253] = 0.0; shape[254] = 2.939149; 
            shape[255] = -3.1; shape[256] = 0.0; shape[257] = 4.060852; 
            shape[258] = 3.1; shape[259] = -0.000001; shape[260] = 2.939149; 
            shape[261] = 3.1; shape[262] = -0.000001; shape[263] = 4.060852; 
            shape[264] = 4.9; shape[265] = -0.000002; shape[266] = 4.178479; 
            shape[267] = 4.9; shape[268] = -0.000002; shape[269] = 4.652996; 
            shape[270] = -4.900001; shape[271] = 0.0; shape[272] = 4.178479; 
            shape[273] = -4.900001; shape[274] = 0.0; shape[275] = 4.652996; 
            shape[276] = -1.0; shape[277] = 0.0; shape[278] = 9.3; 
            shape[279] = 1.0; shape[280] = 0.0; shape[281] = 9.3; 
            shape[282] = 0.610827; shape[283] = 0.0; shape[284] = 14.4; 
            shape[285] = -0.610827; shape[286] = 0.0; shape[287] = 14.4; 
            shape[288] = -1.0; shape[289] = 0.0; shape[290] = 4.9; 
            shape[291] = 1.0; shape[292] = 0.0; shape[293] = 4.9; 
            shape[294] = -0.297964; shape[295] = 0.0; shape[296] = 17.1; 
            shape[297] = 0.297964; shape[298] = 0.0; shape[299] = 17.1; 
            shape[300] = -0.740319; shape[301] = 0.0; shape[302] = 2.352836; 
            shape[303] = 0.740318; shape[304] = 0.0; shape[305] = 2.352836; 
            shape[306] = -0.550793; shape[307] = 0.0; shape[308] = -1.190284; 
            shape[309] = 0.550793; shape[310] = 0.0; shape[311] = -1.190284; 
            shape[312] = 0.550793; shape[313] = 0.0; shape[314] = -1.490284; 
            shape[315] = -0.550793; shape[316] = 0.0; shape[317] = -1.490284; 
            shape[318] = -0.374951; shape[319] = 0.0; shape[320] = -1.790284; 
            shape[321] = 0.374951; shape[322] = 0.0; shape[323] = -1.790284; 
            shape[324] = 4.9; shape[325] = -0.000002; shape[326] = 4.560466; 
            shape[327] = -4.900001; shape[328] = 0.0; shape[329] = 4.560465; 
            shape[330] = -0.040665; shape[331] = 0.376512; shape[332] = -0.784959; 
            shape[333] = -0.040665; shape[334] = -0.376512; shape[335] = -0.784959; 
            shape[336] = -0.007922; shape[337] = 0.740318; shape[338] = 1.164491; 
            shape[339] = -0.007923; shape[340] = -0.740319; shape[341] = 1.164491; 
            shape[342] = 0.015448; shape[343] = -1.0; shape[344] = 2.7; 
            shape[345] = 0.015449; shape[346] = 1.0; shape[347] = 2.7; 
            shape[348] = 0.015449; shape[349] = 0.415103; shape[350] = 4.3; 
            shape[351] = 0.015448; shape[352] = -0.447888; shape[353] = 4.3; 
            shape[354] = 0.015448; shape[355] = -0.247912; shape[356] = 9.3; 
            shape[357] = 0.015449; shape[358] = 0.247911; shape[359] = 9.3; 
            shape[360] = -0.019577; shape[361] = 0.247911; shape[362] = 14.4; 
            shape[363] = -0.019577; shape[364] = -0.247912; shape[365] = 14.4; 
            shape[366] = 0.015448; shape[367] = -0.247912; shape[368] = 4.9; 
            shape[369] = 0.015449; shape[370] = 0.247911; shape[371] = 4.9; 
            shape[372] = -0.047735; shape[373] = -0.247912; shape[374] = 17.1; 
            shape[375] = -0.047734; shape[376] = 0.247911; shape[377] = 17.1; 
            shape[378] = -0.007923; shape[379] = -0.740319; shape[380] = 2.352836; 
            shape[381] = -0.007922; shape[382] = 0.740318; shape[383] = 2.352836; 
            shape[384] = -0.02498; shape[385] = -0.550793; shape[386] = -1.190284; 
            shape[387] = -0.02498; shape[388] = 0.550794; shape[389] = -1.190284; 
            shape[390] = -0.02498; shape[391] = 0.550794; shape[392] = -1.490284; 
            shape[393] = -0.02498; shape[394] = -0.550793; shape[395] = -1.490284; 
            shape[396] = -0.040806; shape[397] = -0.374951; shape[398] = -1.790284; 
            shape[399] = -0.040806; shape[400] = 0.374951; shape[401] = -1.790284; 
            shape[402] = 0.015449; shape[403] = 0.740289; shape[404] = 3.988; 
            shape[405] = 0.015448; shape[406] = -0.644461; shape[407] = 3.988; 
            shape[408] = -0.040806; shape[409] = 0.0; shape[410] = -1.790284; 
            shape[411] = 0.142322; shape[412] = 0.077499; shape[413] = 17.6; 
            shape[414] = -0.031954; shape[415] = 0.124979; shape[416] = 17.6; 
            shape[417] = -0.158102; shape[418] = 0.077499; shape[419] = 17.6; 
            shape[420] = 0.142322; shape[421] = -0.077499; shape[422] = 17.6; 
            shape[423] = -0.031954; shape[424] = -0.124979; shape[425] = 17.6; 
            shape[426] = -0.158102; shape[427] = -0.077499; shape[428] = 17.6; 
            shape[429] = 0.142322; shape[430] = 0.0; shape[431] = 17.6; 
            shape[432] = -0.158102; shape[433] = 0.0; shape[434] = 17.6; 
            shape[435] = -0.017917; shape[436] = 0.0; shape[437] = 18.136242; 
        }

        /// <summary>
        /// Stores the canvas, creates the timer and adds one circle per table triple. Start uses
        /// the timer without checking it, so this must be called first.
        /// </summary>
        public override void Init(int height, int width, Canvas canvas)
        {
            this.width = width;
            this.height = height;

            this.canvas = canvas;

            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, DemoControl.tickLength);
            timer.Tick += new EventHandler(timer_Tick);

            this.rnd = new Random(12134151);
            // A zero angle set, copied by value into every point so each point later advances its
            // own copy.
            Deg deg;
            deg.x = 0;
            deg.y = 0;
            deg.z = 0;

            for (int i = 0; i < lineAmount; i++)
            {
                Deg q;
                // Scales the model by 5, e.g. shape[0] = 0.376512 becomes x = 1.88256. The tick
                // multiplies by 5 again, so a table unit ends up as 25 pixels on screen.
                q.x = shape[i * 3] * 5;
                q.y = shape[i * 3 + 1] * 5;
                q.z = shape[i * 3 + 2] * 5;
                LinePoint s;

                s.ellipse = new Ellipse();
                s.ellipse.Width = 10;
                s.ellipse.Height = 10;
                s.ellipse.Fill = new SolidColorBrush(Colors.Orange);
                s.deg = deg;
                s.x = q.x;
                s.y = q.y;
                s.z = q.z;
                // Initial placement uses offsets 150 and 250, while the tick uses 200 and 400, so
                // the first tick moves every circle.
                s.ellipse.SetValue(Canvas.TopProperty, s.y * 5 + 150.0);
                s.ellipse.SetValue(Canvas.LeftProperty, s.x * 5 + 250.0);


                canvas.Children.Add(s.ellipse);

                pointsOriginal[i] = s;
            }
        }

        /// <summary>
        /// Runs once per timer interval. It counts time by adding the interval rather than
        /// measuring the clock, then recomputes every circle from the stored coordinates.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            totaltime += timer.Interval.TotalMilliseconds;
            // A limit of 0 means run until stopped. With a limit of 1000 ms and a 25 ms interval,
            // tick 40 reaches exactly 1000, which is not past the limit, so tick 41 (1025) stops
            // the effect.
            if (timeToLive != 0 && timeToLive < totaltime)
            {
                Stop();
                return;
            }

            degree += 0.1;
            int wdtOfs = 400;
            int hghOfs = 200;


            lineSkip++;

            // Each point is rotated from its original coordinates with the current angles. Only
            // the angle advances, so rounding error does not build up in the positions from tick
            // to tick.
            for (int i = 0; i < lineAmount; i++)
            {
                Deg oldLine;
                oldLine.x = pointsOriginal[i].x;
                oldLine.y = pointsOriginal[i].y;
                oldLine.z = pointsOriginal[i].z;
                // x stays at π/2 and z at π while y grows by 0.2 rad per tick, a full turn in
                // about 32 ticks. Tracing the three rotations gives, up to rounding, screen y =
                // model z, screen x = −(x·cos θ + y·sin θ) and depth = −x·sin θ + y·cos θ, where θ
                // is the y angle.
                pointsOriginal[i].deg.x = Math.PI / 2;
                pointsOriginal[i].deg.y += 0.2;
                pointsOriginal[i].deg.z = Math.PI;
                Deg newLine = rotation(oldLine, pointsOriginal[i].deg);

                double wid = 1;

                // Example: a stored point (5, 0, 13.5) at θ = 0 rotates to (−5, 13.5, 0), giving
                // Top 13.5·5 + 200 = 267.5 and Left −5·5 + 400 = 375.
                pointsOriginal[i].ellipse.SetValue(Canvas.TopProperty, newLine.y * wid * 5 + hghOfs);
                pointsOriginal[i].ellipse.SetValue(Canvas.LeftProperty, newLine.x*wid * 5 + wdtOfs);
                // Diameter grows with the rotated z: z = 0 gives 31/5 + 1 = 7.2 pixels and z = 19
                // gives 11.
                pointsOriginal[i].ellipse.Width = ((newLine.z+31) / 5) + 1;
                pointsOriginal[i].ellipse.Height = ((newLine.z + 31) / 5) + 1;
            }
        }

        /// <summary>
        /// Runs with no time limit, because a limit of 0 disables the check in the tick.
        /// </summary>
        public override void Start()
        {
            Start(0);
        }

        /// <summary>
        /// The time is in milliseconds of counted ticks. Resetting totaltime gives a restart the
        /// full duration again.
        /// </summary>
        public override void Start(double time)
        {
            running = true;
            timeToLive = time;
            totaltime = 0;
            timer.Start();
        }

        public override void Stop()
        {
            // canvas is assigned only in Init, so this skips the timer before it exists. Clear removes
            // every child of the canvas, not only the circles.
            if (canvas != null)
            {
                timer.Stop();
                canvas.Children.Clear();
            }

            // Cleared even when Init never ran, so running is false after any Stop call.
            running = false;
        }

        /// <summary>
        /// Rotates about the x axis by deg radians and leaves x unchanged. For example, π/2 maps
        /// (x, y, z) to (x, −z, y), up to rounding.
        /// </summary>
        Deg rotateX(Deg pt0, double deg)
        {
            double x2 = pt0.x;
            double y2 = pt0.y * Math.Cos(deg) - pt0.z * Math.Sin(deg);
            double z2 = pt0.y * Math.Sin(deg) + pt0.z * Math.Cos(deg);

            Deg m;
            m.x = x2;
            m.y = y2;
            m.z = z2;

            return m;
        }
        /// <summary>
        /// Rotates about the y axis and leaves y unchanged. For example, π/2 maps (x, y, z) to (z,
        /// y, −x).
        /// </summary>
        Deg rotateY(Deg pt0, double deg)
        {
            double x2 = pt0.x * Math.Cos(deg) + pt0.z * Math.Sin(deg);
            double y2 = pt0.y;
            double z2 = -(pt0.x * Math.Sin(deg)) + pt0.z * Math.Cos(deg);

            Deg m;
            m.x = x2;
            m.y = y2;
            m.z = z2;

            return m;
        }
        /// <summary>
        /// Rotates about the z axis and leaves z unchanged. For example, π maps (x, y, z) to (−x,
        /// −y, z), up to rounding.
        /// </summary>
        Deg rotateZ(Deg pt0, double deg)
        {
            double x2 = pt0.x * Math.Cos(deg) - pt0.y * Math.Sin(deg);
            double y2 = pt0.x * Math.Sin(deg) + pt0.y * Math.Cos(deg);
            double z2 = pt0.z;

            Deg m;
            m.x = x2;
            m.y = y2;
            m.z = z2;

            return m;
        }

        /// <summary>
        /// Applies the x, then y, then z rotation to the point. Rotations do not commute, so
        /// changing this order changes the figure's motion.
        /// </summary>
        Deg rotation(Deg pt0, Deg deg)
        {
            Deg m = new Deg();
            m = rotateX(pt0, deg.x);
            m = rotateY(m, deg.y);
            m = rotateZ(m, deg.z);

            return m;
        }
        
    }
}
