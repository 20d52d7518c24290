/*
 * Turns recorded vibration samples into spectra and evaluates diagnostic quantities on them.
 * makeSample, reached through makeCalc or LoadSample, loads a binary Sample and cleans each
 * non-empty vertical, horizontal and axial channel. It integrates each signal twice and stores the
 * signals, their FFT amplitudes and their phases in parallel per-signal fields indexed like param.
 * calc then picks a signal by bearing and direction, measures the rotation frequency from its
 * spectrum, gets a target frequency from getFreq using the passport and bearing tables, and hands
 * the spectrum to findAll. findAll dispatches to the peak, RMS, sideband and envelope measures.
 * Failures return 0 and mostly set lastError; passport and bp are read by calc and getFreq but are
 * not set by makeSample.
 */
namespace ExpertMath
{
    using alglib;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Serialization;
    using ZedGraph;

    public class MathLib
    {
        /// <summary>
        /// State of hpf: the previous input (xm1) and previous output (ym1). integral resets both
        /// to zero before each pass so one signal's filter history does not carry into the next.
        /// </summary>
        public double xm1 = 0.0;
        public double ym1 = 0.0;
        public static bool TrendSignal = false;
        public Sample sample;
        /// <summary>
        /// Per-signal time data after makeSample: accel is the cleaned acceleration, saccel its
        /// first integral and paccel the second; every per-signal array field shares the index used
        /// by param and names.
        /// </summary>
        public double[][] accel;
        public ChannelParam[] param;
        /// <summary>
        /// Amplitude spectra (sp, ssp, psp), phases in degrees (phase, sphase, pphase) and the
        /// filter arrays each hold half as many values as the matching time signal; the filter
        /// arrays start all zero and are filled only by calc for the D measure.
        /// </summary>
        public double[][] sp;
        public double[][] phase;
        public double[][] filter;
        public double[][] saccel;
        public double[][] ssp;
        public double[][] sphase;
        public double[][] sfilter;
        public double[][] paccel;
        public double[][] psp;
        public double[][] pphase;
        public double[][] pfilter;
        /// <summary>
        /// Bearing table searched by getFreq: the entry whose name equals the selected bearing's
        /// mark supplies the PV, PN, PK and PS multipliers.
        /// </summary>
        public List<BearingParam> bp;
        /// <summary>
        /// Read by calc and getFreq for F, the search half-widths RF, KF, NKF and the threshold CF;
        /// makeSample reads its own copy of the passport and does not assign this field.
        /// </summary>
        public Passport passport;
        /// <summary>
        /// Set by calc, getFreq and findAll when a request can't be evaluated; calc resets it to
        /// false on each call after its param check, so it reflects only the latest call.
        /// </summary>
        public bool lastError;
        /// <summary>
        /// Secondary harmonic settings: a non-empty add_harm_type makes calc compute add_freq and
        /// add_percent through getFreq, after which it is cleared; add_harm_num multiplies add_freq
        /// in findMP and findB and picks the D band in calc.
        /// </summary>
        public double add_harm_num;
        public string add_harm_type = "";
        /// <summary>
        /// add_freq keeps its last value after add_harm_type is cleared, so later MP and B
        /// evaluations reuse it.
        /// </summary>
        private double add_freq;
        private double add_percent;
        public List<string> names;
        /// <summary>
        /// Message from the last makeSample call; empty when the passport file was read.
        /// </summary>
        public string SampleError = "";
        public List<GraphObjList> standartSpectrum;

        [DllImport("mathlib.dll")]
        private static extern int ecses(ref double data, ref int n, ref double a, ref double e);
        [DllImport("mathlib.dll")]
        private static extern int pFFT(double N, ref double data, ref double res);
        [DllImport("mathlib.dll")]
        private static extern int rFFT(double N, ref double data, ref double res);
        [DllImport("mathlib.dll")]
        private static extern int test_func();

        [DllImport("mathlib.dll")]
        private static extern int DSPDLL_FFT(double N, ref double data, ref double res);
        [DllImport("mathlib.dll")]
        private static extern int DSPDLL_Filtr(double N, ref double data, ref double res, double db, double w0, double w1);
        [DllImport("mathlib.dll")]
        private static extern int DSPDLL_Ogib(double N, ref double data, ref double res);

        /// <summary>
        /// Writes the sample with BinaryFormatter, truncating any existing file; any exception,
        /// including a serialization failure, gives false.
        /// </summary>
        public bool saveSample(Sample sample, string name)
        {
            try
            {
                using (Stream stream = new FileStream(name, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(stream, sample);
                    stream.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a sample written by saveSample through FileTypeBinder; a missing file, bad format,
        /// rejected type or a root object that isn't a Sample all end in null.
        /// </summary>
        public Sample loadSample(string name)
        {
            try
            {
                using (FileStream stream = new FileStream(name, FileMode.Open))
                {
                    Sample sample = (Sample) new BinaryFormatter { Binder = new FileTypeBinder() }.Deserialize(stream);
                    stream.Close();
                    return sample;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same binder as loadSample; on any failure it returns null rather than the empty
        /// list it started with, so callers must check for null.
        /// </summary>
        public List<GraphObjList> loadStandart(string name)
        {
            List<GraphObjList> list = new List<GraphObjList>();
            try
            {
                using (FileStream stream = new FileStream(name, FileMode.Open))
                {
                    list = (List<GraphObjList>) new BinaryFormatter { Binder = new FileTypeBinder() }.Deserialize(stream);
                    return list;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Counterpart of loadStandart; any exception gives false.
        /// </summary>
        public bool saveStandart(string name, List<GraphObjList> standart)
        {
            try
            {
                using (Stream stream = new FileStream(name, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(stream, standart);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// One-pole high-pass y[n] = x[n] - x[n-1] + 0.997*y[n-1], with xm1 and ym1 as the stored
        /// x[n-1] and y[n-1]. A constant input of 5 from zero state gives 5, 4.985, 4.970 and so
        /// on, each output 0.997 of the last, so a steady offset decays away.
        /// </summary>
        public double hpf(double x)
        {
            double result = (x - this.xm1) + 0.997 * this.ym1;
            this.xm1 = x;
            this.ym1 = result;
            return result;
        }

        /// <summary>
        /// Allocates a new array into accel, replacing whatever was passed, and scales each raw
        /// short by 1/300, so a raw 600 becomes 2.0; an empty input yields an empty array.
        /// </summary>
        public void normalize(ref double[] accel, ref short[] value)
        {
            int length = value.Length;
            accel = new double[length];
            for (int i = 0; i < length; i++)
            {
                accel[i] = value[i] / 300.0;
            }
        }

        /// <summary>
        /// Integrates x into y as a running sum, passes the sum through hpf to remove the drift it
        /// accumulates, and scales by val*1.414/30. y must be at least as long as x, and x must
        /// hold at least one value. Example with x = 1, 1, 1 and val 1: the sums 1, 2, 3 become 1,
        /// 1.997, 2.991 after hpf, then each is multiplied by 1.414/30.
        /// </summary>
        public void integral(ref double[] y, ref double[] x, double val)
        {
            y[0] = x[0];
            for (int i = 1; i < x.Length; i++)
            {
                y[i] = x[i] + y[i - 1];
            }
            // Resetting the filter state makes the result depend only on x; without it the
            // previous call's last sample would leak into the first outputs.
            this.xm1 = 0.0;
            this.ym1 = 0.0;
            for (int j = 0; j < x.Length; j++)
            {
                y[j] = ((this.hpf(y[j]) * val) * 1.414) / 30.0;
            }
        }

        /// <summary>
        /// Computes the envelope of a: forward real FFT, clear bins N/2 and above, double the lower
        /// bins, inverse complex FFT, then take each value's magnitude. Only the first
        /// min(s.Length, a.Length) entries of s are written.
        /// </summary>
        public static void hilbert(ref double[] s, ref double[] a)
        {
            AP.Complex[] temp = null;
            alglib.fft.fftr1d(ref a, a.Length, ref temp);
            // For N = 8, bins 4 to 7 are cleared here and bins 0 to 3 doubled below, leaving the
            // one-sided spectrum of the analytic signal.
            for (int i = temp.Length / 2; i < temp.Length; i++)
            {
                temp[i].x = 0.0;
                temp[i].y = 0.0;
            }
            for (int j = 0; j < (temp.Length / 2); j++)
            {
                temp[j].x *= 2.0;
                temp[j].y *= 2.0;
            }
            alglib.fft.fftc1dinv(ref temp, temp.Length);
            int count = Math.Min(s.Length, temp.Length);
            for (int k = 0; k < count; k++)
            {
                // The inverse transform is the analytic signal, whose real part is already a[k].
                s[k] = Math.Sqrt((temp[k].x * temp[k].x) + (temp[k].y * temp[k].y));
            }
        }

        /// <summary>
        /// Squares each value of a into b; b must be at least as long as a.
        /// </summary>
        public void power(ref double[] b, ref double[] a)
        {
            for (int i = 0; i < a.Length; i++)
            {
                b[i] = a[i] * a[i];
            }
        }

        /// <summary>
        /// Fills amp with |X[k]| / amp.Length for the first amp.Length bins of the real FFT of
        /// accel, or with 10*log10 of that when log is true, and fills phase with each bin's angle
        /// in degrees. With amp.Length = N/2, as makeSample uses it, a sine of amplitude A that
        /// falls exactly on a bin shows as A there. Bins are adc_freq/N apart, which the find
        /// methods compute as adc_freq / (2 * amp.Length).
        /// </summary>
        public static void fft(ref double[] amp, ref double[] accel, ref double[] phase, bool log)
        {
            AP.Complex[] spectrum = null;
            alglib.fft.fftr1d(ref accel, accel.Length, ref spectrum);
            if (log)
            {
                for (int j = 0; j < amp.Length; j++)
                {
                    amp[j] = 10.0 * Math.Log10(Math.Sqrt((spectrum[j].x * spectrum[j].x) + (spectrum[j].y * spectrum[j].y)) / amp.Length);
                    phase[j] = (Math.Atan2(spectrum[j].y, spectrum[j].x) * 180.0) / Math.PI;
                }
            }
            else
            {
                for (int i = 0; i < amp.Length; i++)
                {
                    amp[i] = Math.Sqrt((spectrum[i].x * spectrum[i].x) + (spectrum[i].y * spectrum[i].y)) / amp.Length;
                    phase[i] = (Math.Atan2(spectrum[i].y, spectrum[i].x) * 180.0) / Math.PI;
                }
            }
            // The DC bin is set to 0 in either branch, so a residual offset never shows as a
            // spectral peak; phase[0] keeps its computed value.
            amp[0] = 0.0;
        }

        /// <summary>
        /// Fills sample, accel, param and names through its arguments, and fills the per-signal
        /// array fields of this instance. It returns false when the sample file can't be loaded or
        /// has no channel list; an unreadable passport only sets SampleError and continues with an
        /// empty Passport. Each non-empty direction array becomes one signal, in channel order and
        /// then vertical, horizontal, axial, so names[i], param[i] and every array field at i
        /// describe the same signal.
        /// </summary>
        public bool makeSample(ref Sample sample, ref double[][] accel, ref ChannelParam[] param, string file, out List<string> names, string path)
        {
            Passport passport;
            names = new List<string>();
            this.SampleError = "";
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open))
                {
                    passport = (Passport) new XmlSerializer(typeof(Passport)).Deserialize(stream);
                    stream.Close();
                }
            }
            catch
            {
                this.SampleError = "Паспорт не задан";
                passport = new Passport();
            }
            sample = this.loadSample(file);
            if (sample != null)
            {
                if (sample.channel != null)
                {
                    // This first pass only counts non-empty direction arrays so every per-signal
                    // array can be sized once; a channel whose three arrays are all null or empty
                    // adds nothing.
                    int count = 0;
                    foreach (Channel channel in sample.channel)
                    {
                        if ((channel.v_value != null) && (channel.v_value.Length > 0))
                        {
                            names.Add(channel.name + ", вертикальный");
                            count++;
                        }
                        if ((channel.h_value != null) && (channel.h_value.Length > 0))
                        {
                            names.Add(channel.name + ", горизонтальный");
                            count++;
                        }
                        if ((channel.a_value != null) && (channel.a_value.Length > 0))
                        {
                            names.Add(channel.name + ", осевой");
                            count++;
                        }
                    }
                    accel = new double[count][];
                    this.saccel = new double[count][];
                    this.paccel = new double[count][];
                    param = new ChannelParam[count];
                    int index = 0;
                    int channelNumber = 0;
                    foreach (Channel channel in sample.channel)
                    {
                        if ((channel.v_value != null) && (channel.v_value.Length > 0))
                        {
                            // Every signal gets the sampling rate 25000, which all later
                            // bin-to-frequency conversions use. bear is the channel's 1-based
                            // position in sample.channel, even if earlier channels contributed no
                            // signal, and pos 1, 2, 3 matches the Direction values that LoadSample
                            // casts to.
                            param[index].freq = 25000.0;
                            param[index].bear = channelNumber + 1;
                            param[index].pos = 1;
                            this.normalize(ref accel[index], ref channel.v_value);
                            index++;
                        }
                        if ((channel.h_value != null) && (channel.h_value.Length > 0))
                        {
                            param[index].freq = 25000.0;
                            param[index].bear = channelNumber + 1;
                            param[index].pos = 2;
                            this.normalize(ref accel[index], ref channel.h_value);
                            index++;
                        }
                        if ((channel.a_value != null) && (channel.a_value.Length > 0))
                        {
                            param[index].freq = 25000.0;
                            param[index].bear = channelNumber + 1;
                            param[index].pos = 3;
                            this.normalize(ref accel[index], ref channel.a_value);
                            index++;
                        }
                        channelNumber++;
                    }
                    // Per-signal cleaning: remove the mean, copy the second-to-last value into the
                    // last, then suppress spikes. length is at least 1 because only non-empty
                    // arrays were counted.
                    for (index = 0; index < count; index++)
                    {
                        double mean = 0.0;
                        int length = accel[index].Length;
                        for (int j = 0; j < length; j++)
                        {
                            mean += accel[index][j];
                        }
                        mean /= length;
                        for (int j = 0; j < length; j++)
                        {
                            accel[index][j] -= mean;
                        }
                        // Keeps a one-sample signal from reading a second-to-last value it doesn't
                        // have.
                        if (length > 1)
                        {
                            accel[index][length - 1] = accel[index][length - 2];
                        }
                        // Spike suppression: a sample whose magnitude exceeds ten times the mean
                        // absolute value takes the value of the sample before it, which may itself
                        // already be a replacement. With a mean absolute value of 0.2, a sample of
                        // 3.0 (above 2.0) is replaced. The loop starts at 1, so the first sample
                        // is never replaced.
                        mean = 0.0;
                        for (int j = 0; j < length; j++)
                        {
                            mean += Math.Abs(accel[index][j]);
                        }
                        mean /= length;
                        for (int j = 1; j < length; j++)
                        {
                            double value = Math.Abs(accel[index][j]);
                            if (value > (mean * 10.0))
                            {
                                accel[index][j] = accel[index][j - 1];
                            }
                        }
                    }
                    this.phase = new double[count][];
                    this.sp = new double[count][];
                    this.filter = new double[count][];
                    this.sphase = new double[count][];
                    this.ssp = new double[count][];
                    this.sfilter = new double[count][];
                    this.pphase = new double[count][];
                    this.psp = new double[count][];
                    this.pfilter = new double[count][];
                    index = 0;
                    foreach (Bearing bearing in passport.bearing)
                    {
                        if (bearing.verticalOn)
                        {
                            index++;
                        }
                        if (bearing.horizontalOn)
                        {
                            index++;
                        }
                        if (bearing.axialOn)
                        {
                            index++;
                        }
                    }
                    index = 0;
                    while (index < count)
                    {
                        // Half the length, rounded down, so an 8193-sample signal gets 4096 bins.
                        int half = accel[index].Length / 2;
                        this.saccel[index] = new double[accel[index].Length];
                        this.paccel[index] = new double[accel[index].Length];
                        this.sp[index] = new double[half];
                        this.phase[index] = new double[half];
                        this.filter[index] = new double[half];
                        this.ssp[index] = new double[half];
                        this.sphase[index] = new double[half];
                        this.sfilter[index] = new double[half];
                        this.psp[index] = new double[half];
                        this.pphase[index] = new double[half];
                        this.pfilter[index] = new double[half];
                        // The order matters: saccel must be integrated from accel before ssp is
                        // taken, and paccel from saccel before psp, because each integral reads
                        // the previous result.
                        fft(ref this.sp[index], ref accel[index], ref this.phase[index], false);
                        this.integral(ref this.saccel[index], ref accel[index], 1.0);
                        fft(ref this.ssp[index], ref this.saccel[index], ref this.sphase[index], false);
                        this.integral(ref this.paccel[index], ref this.saccel[index], 1.0);
                        fft(ref this.psp[index], ref this.paccel[index], ref this.pphase[index], false);
                        index++;
                    }
                    System.GC.Collect();
                    return true;
                }
                return false;
            }
            System.GC.Collect();
            return false;
        }

        /// <summary>
        /// Runs makeSample into this instance's own fields so that calc afterwards works on the
        /// loaded file; passport and bp still have to be assigned separately.
        /// </summary>
        public bool makeCalc(string file, string path)
        {
            return this.makeSample(ref this.sample, ref this.accel, ref this.param, file, out this.names, path);
        }

        /// <summary>
        /// The channels that makeSample computes from a sample file; the unit's passport.xml beside
        /// it is read as makeSample reads it. Throws when the file can't be read.
        /// </summary>
        public static CalculatedSampleData LoadSample(string path)
        {
            // A fresh instance keeps the computed arrays apart from any other MathLib; the names
            // list it produces is discarded.
            MathLib lib = new MathLib();
            List<string> names;
            if (!lib.makeSample(ref lib.sample, ref lib.accel, ref lib.param, path, out names, Path.Combine(Path.GetDirectoryName(path), "passport.xml")))
            {
                throw new IOException(path);
            }
            CalculatedSampleData data = new CalculatedSampleData();
            data.channels = new CalculatedSampleChannel[lib.param.Length];
            for (int i = 0; i < lib.param.Length; i++)
            {
                CalculatedSampleChannel channel = new CalculatedSampleChannel();
                // bear is the 1-based position in sample.channel, so subtracting 1 recovers the
                // source channel's name, and pos 1 to 3 maps directly onto VERTICAL, HORIZONTAL,
                // AXIAL.
                channel.point = lib.sample.channel[lib.param[i].bear - 1].name;
                channel.direction = (Direction) lib.param[i].pos;
                channel.freq = (int) lib.param[i].freq;
                // These are references to the instance's arrays, not copies.
                channel.accel = lib.accel[i];
                channel.saccel = lib.saccel[i];
                channel.paccel = lib.paccel[i];
                channel.sp = lib.sp[i];
                channel.ssp = lib.ssp[i];
                channel.psp = lib.psp[i];
                channel.phase = lib.phase[i];
                channel.sphase = lib.sphase[i];
                channel.pphase = lib.pphase[i];
                data.channels[i] = channel;
            }
            return data;
        }

        /// <summary>
        /// The channel list shows the short name ("вертикальный"); titles show the full one.
        /// FROM_PDP (no direction chosen) gives "".
        /// </summary>
        public static string DirectionToString(Direction direction, bool full)
        {
            // A direction value outside 0 to 3 throws IndexOutOfRangeException when names is
            // indexed.
            string[] names = full
                ? new string[] { "", "вертикальное направление", "горизонтальное направление", "осевое направление" }
                : new string[] { "", "вертикальный", "горизонтальный", "осевой" };
            return names[(int) direction];
        }

        /// <summary>
        /// Static form of getFreq for callers without a loaded sample; it builds a temporary
        /// instance holding the given tables. lastError is set only on that temporary instance, so
        /// a failure reaches the caller only as a returned 0.0.
        /// </summary>
        public static double getFreq(List<BearingParam> bp, Passport passport, string harm_type, int bear_num, int unit_num, double FO, ref double percent, ref bool need_filtered)
        {
            MathLib lib = new MathLib();
            lib.bp = bp;
            lib.passport = passport;
            return lib.getFreq(harm_type, bear_num, unit_num, FO, out percent, out need_filtered);
        }

        /// <summary>
        /// Largest value in the array, floored at 0, so an all-negative or empty array gives 0; the
        /// peak searches turn their percentage threshold into an absolute level with it.
        /// </summary>
        private double findHarmonicMax(ref double[] accel)
        {
            double max = 0.0;
            for (int i = 0; i < accel.Length; i++)
            {
                if (accel[i] > max)
                {
                    max = accel[i];
                }
            }
            return max;
        }

        /// <summary>
        /// Largest bin in the window around freq*harm_num that is also above threshold_percent of
        /// the spectrum's overall maximum; 0 when none qualifies. percent is added to and
        /// subtracted from the target frequency directly, so it is a half-width in adc_freq units.
        /// Example: adc_freq 25000 with 8192 bins gives a step of 25000/16384 ≈ 1.526; freq 25,
        /// harm_num 2, percent 2 gives from = 48/1.526 → 31 and to = 52/1.526 → 34, scanning bins
        /// 31 to 33.
        /// </summary>
        public double findHarmonicA(ref double[] accel, double harm_num, double adc_freq, double freq, double percent, double threshold_percent)
        {
            double step = adc_freq / (accel.Length * 2);
            int from = (int) (((freq * harm_num) - percent) / step);
            int to = (int) (((freq * harm_num) + percent) / step);
            double max = 0.0;
            double threshold = this.findHarmonicMax(ref accel) * threshold_percent / 100.0;
            if (from < 0)
            {
                from = 0;
            }
            if (to > accel.Length)
            {
                to = accel.Length;
            }
            for (int i = from; i < to; i++)
            {
                if ((accel[i] > threshold) && (accel[i] > max))
                {
                    max = accel[i];
                }
            }
            return max;
        }

        /// <summary>
        /// Uses the same bin window as findHarmonicA but returns the frequency (index times step)
        /// of the largest positive bin, or 0 if there is none; calc uses it to measure the actual
        /// rotation frequency FO.
        /// </summary>
        public static double findHarmonicF(ref double[] accel, double harm_num, double adc_freq, double freq, double percent, double threshold_percent)
        {
            double step = adc_freq / (accel.Length * 2);
            int from = (int) (((freq * harm_num) - percent) / step);
            int to = (int) (((freq * harm_num) + percent) / step);
            double max = 0.0;
            double found = 0.0;
            if (from < 0)
            {
                from = 0;
            }
            if (to > accel.Length)
            {
                to = accel.Length;
            }
            for (int i = from; i < to; i++)
            {
                if (accel[i] > max)
                {
                    max = accel[i];
                    found = i * step;
                }
            }
            return found;
        }

        /// <summary>
        /// Peak in the window freq ± percent with no harmonic multiplier and no threshold; 0 when
        /// no bin is positive.
        /// </summary>
        public double findHarmonicC(ref double[] accel, double adc_freq, double freq, double percent)
        {
            double step = adc_freq / (accel.Length * 2);
            int from = (int) ((freq - percent) / step);
            int to = (int) ((freq + percent) / step);
            double max = 0.0;
            if (from < 0)
            {
                from = 0;
            }
            if (to > accel.Length)
            {
                to = accel.Length;
            }
            for (int i = from; i < to; i++)
            {
                if (accel[i] > max)
                {
                    max = accel[i];
                }
            }
            return max;
        }

        /// <summary>
        /// Phase in degrees of the bin findHarmonicA would pick, or 0 when no bin in the window
        /// passes the threshold; phase must be indexed like accel.
        /// </summary>
        private double findHarmonicP(ref double[] accel, ref double[] phase, double harm_num, double adc_freq, double freq, double percent, double threshold_percent)
        {
            double step = adc_freq / (accel.Length * 2);
            int from = (int) (((freq * harm_num) - percent) / step);
            int to = (int) (((freq * harm_num) + percent) / step);
            double max = 0.0;
            double threshold = this.findHarmonicMax(ref accel) * threshold_percent / 100.0;
            double result = 0.0;
            if (from < 0)
            {
                from = 0;
            }
            if (to > accel.Length)
            {
                to = accel.Length;
            }
            for (int i = from; i < to; i++)
            {
                if ((accel[i] > threshold) && (accel[i] > max))
                {
                    max = accel[i];
                    result = phase[i];
                }
            }
            return result;
        }

        /// <summary>
        /// Root mean square of the whole array; an empty array gives NaN from 0/0.
        /// </summary>
        public double findRMS(ref double[] accel)
        {
            double sum = 0.0;
            for (int i = 0; i < accel.Length; i++)
            {
                sum += accel[i] * accel[i];
            }
            return Math.Sqrt(sum / accel.Length);
        }

        /// <summary>
        /// Excess kurtosis: the sum of fourth powers of deviations divided by n times s^4, minus 3,
        /// with s the sample standard deviation using n - 1. Example: 0, 0, 0, 4 has mean 1, s^2 =
        /// 12/3 = 4, fourth powers summing to 84, so 84/(4*16) - 3 = -1.6875.
        /// </summary>
        public double findExcess(ref double[] accel)
        {
            double mean = 0.0;
            double sum4 = 0.0;
            double deviation = 0.0;
            for (int i = 0; i < accel.Length; i++)
            {
                mean += accel[i];
            }
            mean /= accel.Length;
            for (int i = 0; i < accel.Length; i++)
            {
                deviation += (accel[i] - mean) * (accel[i] - mean);
            }
            deviation /= accel.Length - 1;
            deviation = Math.Pow(deviation, 0.5);
            for (int j = 0; j < accel.Length; j++)
            {
                sum4 += Math.Pow(accel[j] - mean, 4.0);
            }
            return ((sum4 / (accel.Length * Math.Pow(deviation, 4.0))) - 3.0);
        }

        /// <summary>
        /// RMS of spectrum bins from f_start up to but not including f_stop, with bins located by
        /// dividing by freq / (2 * accel.Length) and the upper index clamped to the array. Example:
        /// freq 25000, 8192 bins and the band 44 to 56 give bins 28 to 35, so the sum of 8 squares
        /// is divided by 8.
        /// </summary>
        public static double findRMSPeriod(ref double[] accel, double freq, double f_start, double f_stop)
        {
            double step = freq / (accel.Length * 2);
            int from = (int) (f_start / step);
            int to = (int) (f_stop / step);
            double sum = 0.0;
            if (to > accel.Length)
            {
                to = accel.Length;
            }
            try
            {
                for (int i = from; i < to; i++)
                {
                    sum += accel[i] * accel[i];
                }
            }
            catch
            {
            }
            return Math.Sqrt(sum / (to - from));
        }

        /// <summary>
        /// Band-pass FIR filter: builds numTaps windowed-sinc coefficients for f_start to f_stop,
        /// tapers them with a Hamming window (0.54 - 0.46 cos), convolves x with them and scales
        /// each output by 2 * 0.75 = 1.5. Only y[0] to y[x.Length - numTaps - 1] are written; the
        /// rest of y keeps its previous contents.
        /// </summary>
        public static void bpf(ref double[] y, ref double[] x, double freq, double f_start, double f_stop, int numTaps)
        {
            double[] taps = new double[numTaps];
            // Cut-offs become fractions of the Nyquist rate: at 25000, the band 4471 to 5634 gives
            // lowCut 0.3577 and highCut 0.4507.
            double nyquist = freq / 2.0;
            double lowCut = f_start / nyquist;
            double highCut = f_stop / nyquist;
            // The taps are symmetric, so only the first half is computed and mirrored. With odd
            // numTaps the centre tap, where the formula would divide by zero, gets its limit
            // highCut - lowCut; with even numTaps no tap sits at offset zero, so halfTaps grows by
            // one. Example: 1000 taps use offsets -499.5 to -0.5, filling taps 0 to 499 and their
            // mirrors 999 to 500.
            int halfTaps = (numTaps - 1) / 2;
            if ((numTaps & 1) == 1)
            {
                taps[halfTaps] = highCut - lowCut;
            }
            else
            {
                halfTaps++;
            }
            double lowOmega = lowCut * Math.PI;
            double highOmega = highCut * Math.PI;
            double center = (numTaps - 1) / 2.0;
            int first = 0;
            int last = numTaps - 1;
            for (int i = 0; i < halfTaps; i++)
            {
                double offset = i - center;
                double d = Math.Sin(offset * highOmega) - Math.Sin(offset * lowOmega);
                taps[first + i] = taps[last - i] = d / (offset * Math.PI);
            }
            // Weights rise from 0.08 at the outer taps toward 1 near the centre and are applied to
            // both ends together; for odd numTaps the centre tap is left as it is, which matches a
            // weight of 1.
            int middle = (numTaps - 1) / 2;
            double windowCenter = 0.0;
            int windowCount = 0;
            if ((numTaps & 1) == 1)
            {
                windowCenter = middle;
                windowCount = middle;
            }
            else
            {
                windowCenter = 0.5 + middle;
                windowCount = middle + 1;
            }
            int left = 0;
            int right = numTaps - 1;
            for (int j = 0; j < windowCount; j++)
            {
                double ratio = j / windowCenter;
                double angle = Math.PI * ratio;
                double weight = 0.54 - (0.46 * Math.Cos(angle));
                taps[left] *= weight;
                taps[right] *= weight;
                left++;
                right--;
            }
            // Output k uses x[k+1] to x[k+numTaps], so it is centred about half the filter length
            // ahead of k.
            for (int k = 0; k < (x.Length - numTaps); k++)
            {
                y[k] = 0.0;
                for (int m = 0; m < numTaps; m++)
                {
                    y[k] = y[k] + (taps[m] * x[(k + numTaps) - m]);
                }
                y[k] *= 2.0;
                y[k] *= 0.75;
            }
        }

        /// <summary>
        /// Writes into each spectrum bin the RMS of the band holding it: bands start at 22, each
        /// upper edge is the lower edge times period, and the loop stops before an edge reaches
        /// adc_freq/2. The two edge bins add half their squares, the bins from+1 to to-2 are
        /// summed, and the total is divided by to - from - 2. With period 2^(1/3) the edges run 22,
        /// 27.7, 34.9, 44.0. period must exceed 1 for the loop to end, and periods must be as long
        /// as accel.
        /// </summary>
        public static void powerPeriods(ref double[] periods, ref double[] accel, double adc_freq, double period)
        {
            double upper = 22.0;
            double step = adc_freq / (accel.Length * 2);
            while (true)
            {
                double lower = upper;
                upper *= period;
                if (!(upper < (adc_freq / 2.0)))
                {
                    break;
                }
                int from = (int) (lower / step);
                int to = (int) (upper / step);
                double rms = ((accel[from] * accel[from]) + (accel[to] * accel[to])) / 2.0;
                for (int i = from + 1; i < (to - 1); i++)
                {
                    rms += accel[i] * accel[i];
                }
                rms = Math.Sqrt(rms / ((to - from) - 2));
                for (int j = from; j < to; j++)
                {
                    periods[j] = rms;
                }
            }
        }

        /// <summary>
        /// RMS-style sum over the bins between the target harmonic freq*harm_num and the secondary
        /// frequency add_freq*add_harm_num, ordered low to high, with the same edge weighting as
        /// powerPeriods. It relies on add_freq set by an earlier calc. Example: step 1.526, target
        /// 50 and secondary 100 give bins 32 and 65.
        /// </summary>
        private double findMP(ref double[] accel, double harm_num, double adc_freq, double freq)
        {
            double step = adc_freq / (accel.Length * 2);
            int from = (int) ((freq * harm_num) / step);
            int to = (int) ((this.add_freq * this.add_harm_num) / step);
            if (from > to)
            {
                int swap = to;
                to = from;
                from = swap;
            }
            double sum = ((accel[from] * accel[from]) + (accel[to] * accel[to])) / 2.0;
            for (int i = from + 1; i < (to - 1); i++)
            {
                sum += accel[i] * accel[i];
            }
            return Math.Sqrt(sum / ((to - from) - 2));
        }

        /// <summary>
        /// Sideband peak: searches around freq minus and plus add_freq*add_harm_num, clamped to 0
        /// and adc_freq, with findHarmonicA and no threshold, and returns the larger enabled side
        /// (a disabled side counts as 0). findHarmonicA multiplies each sideband frequency by
        /// harm_num, so harm_num 1, freq 50 and a secondary of 10 search around 40 and 60.
        /// </summary>
        private double findB(ref double[] accel, double harm_num, double adc_freq, double freq, double percent, bool left, bool right)
        {
            double lowFreq = freq - (this.add_freq * this.add_harm_num);
            double highFreq = freq + (this.add_freq * this.add_harm_num);
            if (lowFreq < 0.0)
            {
                lowFreq = 0.0;
            }
            if (highFreq > adc_freq)
            {
                highFreq = adc_freq;
            }
            double leftAmp = 0.0;
            double rightAmp = 0.0;
            if (left)
            {
                leftAmp = this.findHarmonicA(ref accel, harm_num, adc_freq, lowFreq, percent, 0.0);
            }
            if (right)
            {
                rightAmp = this.findHarmonicA(ref accel, harm_num, adc_freq, highFreq, percent, 0.0);
            }
            if (leftAmp > rightAmp)
            {
                return leftAmp;
            }
            return rightAmp;
        }

        /// <summary>
        /// Finds the band, with edges growing by 2^(1/3) from 22, that contains freq and returns
        /// its edges rounded up; below 22 it returns 22 to 28. Example: freq 50 passes the edges
        /// 27.7, 34.9 and 44.0 and stops on 44.0 to 55.4, giving start 44 and end 56. If no band
        /// matches before adc_freq/2, the last band computed is returned.
        /// </summary>
        private void findPeriods(double freq, double adc_freq, out double start, out double end)
        {
            double ratio = Math.Pow(2.0, 1.0 / 3.0);
            if (freq < 22.0)
            {
                start = 22.0;
                end = Math.Ceiling(start * ratio);
            }
            else
            {
                start = 22.0;
                end = adc_freq / 2.0;
                double previous = start;
                do
                {
                    previous = start;
                    start *= ratio;
                    if ((freq > previous) && (freq < start))
                    {
                        break;
                    }
                }
                while (start < end);
                end = Math.Ceiling(start);
                start = Math.Ceiling(previous);
            }
        }

        /// <summary>
        /// Dispatches on trans_type, accepting each code in Latin or Cyrillic letters in either
        /// case; an unknown code sets lastError and returns 0. All branches but R measure directly
        /// on the array passed in; R band-pass filters it to the band around freq and takes a fresh
        /// spectrum first.
        /// </summary>
        private double findAll(ref double[] accel, ref double[] phase, string trans_type, double harm_num, double adc_freq, double freq, double percent)
        {
            if ((trans_type.ToUpper() == "C") || (trans_type.ToUpper() == "К"))
            {
                // harm_num is passed where findHarmonicC takes the frequency, so this window is
                // harm_num ± percent and freq is not used.
                return this.findHarmonicC(ref accel, adc_freq, harm_num, percent);
            }
            if ((trans_type.ToUpper() == "R") || (trans_type.ToUpper() == "Р"))
            {
                double start;
                double end;
                this.findPeriods(freq, adc_freq, out start, out end);
                double[] filtered = new double[accel.Length];
                double[] spectrum = new double[accel.Length / 2];
                double[] phases = new double[accel.Length / 2];
                bpf(ref filtered, ref accel, adc_freq, start, end, 1000);
                fft(ref spectrum, ref filtered, ref phases, false);
                // The score is 100 times one minus the relative difference between peak and twice
                // the band RMS: equal values give 100, and a peak of 3 against a level of 1 gives
                // (1 - 2/4) * 100 = 50.
                double rms = findRMSPeriod(ref spectrum, adc_freq, start, end) * 2.0;
                double amplitude = this.findHarmonicA(ref spectrum, harm_num, adc_freq, freq, percent, this.passport.CF);
                double ratio = (1.0 - Math.Abs((amplitude - rms) / (amplitude + rms))) * 100.0;
                if (ratio > 100.0)
                {
                    return 100.0;
                }
                return ratio;
            }
            if ((trans_type.ToUpper() == "A") || (trans_type.ToUpper() == "А"))
            {
                return this.findHarmonicA(ref accel, harm_num, adc_freq, freq, percent, this.passport.CF);
            }
            if ((trans_type.ToUpper() == "F") || (trans_type.ToUpper() == "Ч"))
            {
                return findHarmonicF(ref accel, harm_num, adc_freq, freq, percent, this.passport.CF);
            }
            if ((trans_type.ToUpper() == "P") || (trans_type.ToUpper() == "Ф"))
            {
                return this.findHarmonicP(ref accel, ref phase, harm_num, adc_freq, freq, percent, this.passport.CF);
            }
            if ((trans_type.ToUpper() == "M") || (trans_type.ToUpper() == "М"))
            {
                // M reports twice the thresholded peak amplitude.
                return (this.findHarmonicA(ref accel, harm_num, adc_freq, freq, percent, this.passport.CF) * 2.0);
            }
            if ((trans_type.ToUpper() == "MP") || (trans_type.ToUpper() == "МП"))
            {
                return this.findMP(ref accel, harm_num, adc_freq, freq);
            }
            if ((trans_type.ToUpper() == "B") || (trans_type.ToUpper() == "Б"))
            {
                return this.findB(ref accel, harm_num, adc_freq, freq, percent, true, true);
            }
            if ((trans_type.ToUpper() == "BL") || (trans_type.ToUpper() == "БЛ"))
            {
                return this.findB(ref accel, harm_num, adc_freq, freq, percent, true, false);
            }
            if ((trans_type.ToUpper() == "BR") || (trans_type.ToUpper() == "БП"))
            {
                return this.findB(ref accel, harm_num, adc_freq, freq, percent, false, true);
            }
            if ((trans_type.ToUpper() == "D") || (trans_type.ToUpper() == "Д"))
            {
                return this.findEnvelope(ref accel, harm_num, adc_freq, freq);
            }
            this.lastError = true;
            return 0.0;
        }

        /// <summary>
        /// Envelope contrast: takes the largest bin from freq*harm_num - 4 to freq*harm_num + 5
        /// (adc_freq units). It sums the other bins, except the peak and its two neighbours, and
        /// divides by 6. Both values are converted to decibels against 1e-6, and the result is
        /// 100*(P - N)/(P + N). Example: a peak of 0.01 is 80 dB and a noise value of 0.001 is 60
        /// dB, giving 100*20/140 ≈ 14.3.
        /// </summary>
        public double findEnvelope(ref double[] accel, double harm_num, double adc_freq, double freq)
        {
            double step = adc_freq / (accel.Length * 2);
            int from = (int) (((freq * harm_num) - 4.0) / step);
            int to = (int) (((freq * harm_num) + 5.0) / step);
            if (from < 0)
            {
                from = 0;
            }
            double peak = accel[from];
            double noise = 0.0;
            int peakIndex = 0;
            for (int i = from; i < to; i++)
            {
                if (accel[i] > peak)
                {
                    peak = accel[i];
                    // peakIndex is one below the peak bin, so the excluded range peakIndex to
                    // peakIndex+2 is the peak bin with one neighbour on each side.
                    peakIndex = i - 1;
                }
            }
            for (int j = from; j < to; j++)
            {
                if (((j < peakIndex) || (j > (peakIndex + 2))) && (accel[j] != peak))
                {
                    noise += accel[j] / 6.0;
                }
            }
            peak = 20.0 * Math.Log10(peak / 1E-06);
            noise = 20.0 * Math.Log10(noise / 1E-06);
            return ((100.0 * (peak - noise)) / (peak + noise));
        }

        /// <summary>
        /// Returns the frequency that a harm_type refers to, plus in percent the search half-width
        /// to use around it, for the bear_num-th bearing of the passport (1-based, list order). FO
        /// is the measured rotation frequency that most types scale. The bearing's mark selects a
        /// BearingParam by exact name; an empty mark skips that lookup. Any other unmatched mark,
        /// or a bear_num beyond the list, sets lastError and returns 0.
        /// </summary>
        public double getFreq(string harm_type, int bear_num, int unit_num, double FO, out double percent, out bool need_filtered)
        {
            percent = 0.0;
            need_filtered = false;
            BearingParam param = null;
            int index = 0;
            bool noMark = false;
            bool found = false;
            foreach (Bearing current in this.passport.bearing)
            {
                index++;
                if (index == bear_num)
                {
                    foreach (BearingParam candidate in this.bp)
                    {
                        if (candidate.name == current.mark)
                        {
                            param = candidate;
                            found = true;
                            break;
                        }
                    }
                    if (current.mark == "")
                    {
                        noMark = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
            if (!noMark && !found)
            {
                this.lastError = true;
                return 0.0;
            }
            // index still equals bear_num here because the search loop broke on that bearing, so
            // index - 1 addresses it in passport.bearing.
            try
            {
                switch (harm_type.ToUpper())
                {
                    case "O":
                    case "О":
                        percent = this.passport.RF;
                        return this.passport.F / 60.0;

                    case "M":
                    case "М":
                    {
                        // About 0.45 * FO, with a percent that doesn't depend on FO: (1 -
                        // 0.42/0.45) * 100 ≈ 6.67.
                        double freq = 0.44999999999999996 * FO;
                        percent = (1.0 - ((0.42 * FO) / freq)) * 100.0;
                        return freq;
                    }
                    case "L":
                    case "Л":
                    {
                        double shovel = this.passport.bearing[index - 1].unit.shovel;
                        percent = this.passport.KF;
                        return (shovel * FO);
                    }
                    case "Z":
                    case "З":
                    {
                        // Only the first reducer ratio is used; a unit with an empty reducer array
                        // is an error, and a null unit or array throws and is caught below.
                        if (this.passport.bearing[index - 1].unit.reducer.Length > 0)
                        {
                            double reducer = this.passport.bearing[index - 1].unit.reducer[0];
                            percent = this.passport.KF;
                            return (reducer * FO);
                        }
                        this.lastError = true;
                        return 0.0;
                    }
                    case "E":
                    case "Э":
                        percent = this.passport.NKF;
                        // A stator value of exactly 0 falls back to the rotor value.
                        if (this.passport.bearing[index - 1].unit.stator == 0.0)
                        {
                            return FO * this.passport.bearing[index - 1].unit.rotor;
                        }
                        return FO * this.passport.bearing[index - 1].unit.stator;

                    case "S":
                    case "C":
                    {
                        // A fixed frequency of 1.75 with percent (1 - 0.5/1.75) * 100 ≈ 71.4,
                        // independent of FO.
                        double freq = 1.75;
                        percent = (1.0 - (0.5 / freq)) * 100.0;
                        return freq;
                    }
                    case "PV":
                    case "ПВ":
                    {
                        // With an empty bearing mark no BearingParam is selected, so the four
                        // bearing types return 0 without setting lastError.
                        if (param == null)
                        {
                            return 0.0;
                        }
                        double freq = param.BPFI * FO;
                        percent = this.passport.NKF;
                        return freq;
                    }
                    case "PN":
                    case "ПН":
                    {
                        if (param == null)
                        {
                            return 0.0;
                        }
                        double freq = param.BPFO * FO;
                        percent = this.passport.NKF;
                        return freq;
                    }
                    case "PK":
                    case "ПК":
                    {
                        if (param == null)
                        {
                            return 0.0;
                        }
                        double freq = param.BSF * FO;
                        percent = this.passport.NKF;
                        return freq;
                    }
                    case "PS":
                    case "ПС":
                    {
                        if (param == null)
                        {
                            return 0.0;
                        }
                        double freq = param.FTF * FO;
                        percent = this.passport.NKF;
                        return freq;
                    }
                    default:
                        this.lastError = true;
                        return 0.0;
                }
            }
            catch
            {
                // Any exception in the lookup, such as a missing unit, becomes lastError and 0.
                this.lastError = true;
                return 0.0;
            }
        }

        /// <summary>
        /// Evaluates one diagnostic value on data loaded by makeCalc. It selects the signal for
        /// bear_num (1-based channel position) and pos, and picks raw, once-integrated or
        /// twice-integrated data by sig_type. It then measures FO from the spectrum, derives the
        /// target frequency from harm_type and runs findAll. Failures return 0 and mostly set
        /// lastError; an unloaded sample or an unknown sig_type return 0 with lastError false.
        /// </summary>
        public double calc(string trans_type, double harm_num, string harm_type, int bear_num, string pos, int unit_num, string sig_type)
        {
            int index;
            int position = 0;
            if (this.param == null)
            {
                return 0.0;
            }
            this.lastError = false;
            if (bear_num <= 0)
            {
                this.lastError = true;
                return 0.0;
            }
            if (unit_num <= 0)
            {
                this.lastError = true;
                return 0.0;
            }
            // V, G and O in Latin or Cyrillic map to the 1, 2, 3 stored in ChannelParam.pos.
            switch (pos.ToUpper())
            {
                case "V":
                case "В":
                    position = 1;
                    break;

                case "G":
                case "Г":
                    position = 2;
                    break;

                case "O":
                case "О":
                    position = 3;
                    break;

                default:
                    this.lastError = true;
                    return 0.0;
            }
            double adcFreq = 0.0;
            double[] accel = null;
            double[] sp = null;
            double[] phases = null;
            double[] filter = null;
            // The first signal with matching bearing and direction is used; sig_type must be one
            // of the three Cyrillic letters, which select accel, saccel or paccel along with their
            // spectrum, phase and filter arrays.
            for (index = 0; index < this.param.Length; index++)
            {
                if ((this.param[index].bear == bear_num) && (this.param[index].pos == position))
                {
                    switch (sig_type.ToUpper())
                    {
                        case "У":
                            accel = this.accel[index];
                            sp = this.sp[index];
                            phases = this.phase[index];
                            filter = this.filter[index];
                            break;

                        case "С":
                            accel = this.saccel[index];
                            sp = this.ssp[index];
                            phases = this.sphase[index];
                            filter = this.sfilter[index];
                            break;

                        case "П":
                            accel = this.paccel[index];
                            sp = this.psp[index];
                            phases = this.pphase[index];
                            filter = this.pfilter[index];
                            break;

                        default:
                            return 0.0;
                    }
                    // For D, the time signal is band-passed into one of three bands picked by
                    // add_harm_num (5, 6 or anything else) and reduced to its envelope by hilbert.
                    // The envelope's spectrum is written into the signal's filter array. That
                    // array is the one held in the instance's filter fields, so it keeps the last
                    // D result for this signal and type.
                    if ((trans_type.ToUpper() == "D") || (trans_type.ToUpper() == "Д"))
                    {
                        double[] band = new double[accel.Length];
                        double[] amp = new double[accel.Length];
                        switch ((int) this.add_harm_num)
                        {
                            case 5:
                                bpf(ref band, ref accel, this.param[index].freq, 4471.0, 5634.0, 1000);
                                break;

                            case 6:
                                bpf(ref band, ref accel, this.param[index].freq, 5633.0, 7098.0, 1000);
                                break;

                            default:
                                bpf(ref band, ref accel, this.param[index].freq, 7096.0, 8941.0, 1000);
                                break;
                        }
                        hilbert(ref amp, ref band);
                        fft(ref filter, ref amp, ref band, false);
                    }
                    adcFreq = this.param[index].freq;
                    break;
                }
            }
            if (accel == null)
            {
                this.lastError = true;
                return 0.0;
            }
            // S needs no frequency: it returns the time-domain RMS of the selected signal.
            if ((trans_type.ToUpper() == "S") || (trans_type.ToUpper() == "С"))
            {
                return this.findRMS(ref accel);
            }
            // FO is the frequency of the largest spectrum peak within passport.F/60 ± RF. Example:
            // F 1500 and RF 1 search 24 to 26; with a step of 1.526 that covers bins 15 and 16,
            // and a peak at bin 16 gives FO ≈ 24.4.
            double FO = findHarmonicF(ref sp, 1.0, adcFreq, this.passport.F / 60.0, this.passport.RF, this.passport.CF);
            bool need_filtered = false;
            bool add_filtered = false;
            double percent = 0.0;
            double freq = this.getFreq(harm_type, bear_num, unit_num, FO, out percent, out need_filtered);
            if (freq == 0.0)
            {
                return 0.0;
            }
            // The secondary type is used by one call only: on success it is cleared, while a 0
            // result returns early and leaves it set for the next call.
            if (this.add_harm_type != "")
            {
                this.add_freq = this.getFreq(this.add_harm_type, bear_num, unit_num, FO, out this.add_percent, out add_filtered);
                if (this.add_freq == 0.0)
                {
                    return 0.0;
                }
                this.add_harm_type = "";
            }
            // getFreq always leaves need_filtered and add_filtered false, so only D switches the
            // evaluation to the filter array computed above; every other code uses the plain
            // spectrum.
            if ((trans_type.ToUpper() == "D") || (trans_type.ToUpper() == "Д"))
            {
                need_filtered = true;
            }
            if (this.lastError)
            {
                return 0.0;
            }
            if (!need_filtered && !add_filtered)
            {
                return this.findAll(ref sp, ref phases, trans_type, harm_num, adcFreq, freq, percent);
            }
            return this.findAll(ref filter, ref phases, trans_type, harm_num, adcFreq, freq, percent);
        }

        /// <summary>
        /// Raw signed readings per direction; a null or empty array means that direction has no
        /// data and makeSample skips it.
        /// </summary>
        [Serializable]
        public class Channel
        {
            public string name;
            public bool v_exists;
            public bool h_exists;
            public bool a_exists;
            public short[] v_value;
            public short[] h_value;
            public short[] a_value;
        }

        /// <summary>
        /// Root object of a sample file; the order of channel defines the 1-based bear numbers used
        /// by ChannelParam and calc.
        /// </summary>
        [Serializable]
        public class Sample
        {
            public double F;
            public List<MathLib.Channel> channel;
        }

        /// <summary>
        /// Values match ChannelParam.pos: 1 vertical, 2 horizontal, 3 axial, with 0 as the empty
        /// choice in DirectionToString.
        /// </summary>
        public enum Direction
        {
            FROM_PDP,
            VERTICAL,
            HORIZONTAL,
            AXIAL
        }

        /// <summary>
        /// Result of LoadSample, with one entry per signal in makeSample's order.
        /// </summary>
        public class CalculatedSampleData
        {
            public CalculatedSampleChannel[] channels;
        }

        /// <summary>
        /// point is the source channel's name; the arrays are the per-signal arrays makeSample
        /// produced.
        /// </summary>
        public class CalculatedSampleChannel
        {
            public string point;
            public Direction direction;
            public int freq;
            public double[] accel;
            public double[] saccel;
            public double[] paccel;
            public double[] sp;
            public double[] ssp;
            public double[] psp;
            public double[] phase;
            public double[] sphase;
            public double[] pphase;
        }

        /// <summary>
        /// Per-signal metadata: freq is the sampling rate used to turn bins into frequencies, bear
        /// the 1-based channel position, pos the direction 1 to 3.
        /// </summary>
        public struct ChannelParam
        {
            public double freq;
            public int bear;
            public int pos;
        }

        /// <summary>
        /// Limits what loadSample and loadStandart deserialize: each type named in the stream is
        /// resolved by name and assembly and must pass IsKnown, otherwise a SerializationException
        /// stops the read and the loader returns null.
        /// </summary>
        private sealed class FileTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if ((type == null) || !IsKnown(type))
                {
                    throw new SerializationException("Unexpected type in file: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Accepts arrays and List&lt;T&gt; of accepted element types, primitives, string, and
            /// any type from this assembly, GraphObjList's assembly or System.Drawing; other
            /// generic types such as Dictionary are rejected.
            /// </summary>
            private static bool IsKnown(Type type)
            {
                if (type.IsArray)
                {
                    return IsKnown(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    return (type.GetGenericTypeDefinition() == typeof(List<>)) && IsKnown(type.GetGenericArguments()[0]);
                }
                if (type.IsPrimitive || (type == typeof(string)))
                {
                    return true;
                }
                return (type.Assembly == typeof(MathLib).Assembly)
                    || (type.Assembly == typeof(GraphObjList).Assembly)
                    || (type.Assembly.GetName().Name == "System.Drawing");
            }
        }
    }

    /// <summary>
    /// Passport entry for a measurement point: getFreq matches mark against BearingParam.name, and
    /// unit supplies the shovel, stator, rotor and reducer ratios.
    /// </summary>
    public class Bearing
    {
        public string name;
        public string type;
        public string mark;
        public bool verticalOn;
        public bool horizontalOn;
        public bool axialOn;
        public Units unit;
    }

    /// <summary>
    /// Multipliers of the rotation frequency that getFreq uses for the PV, PN, PK and PS types
    /// respectively.
    /// </summary>
    public class BearingParam
    {
        public string name;
        public double BPFI;
        public double BPFO;
        public double BSF;
        public double FTF;
    }

    public class Units
    {
        public string name;
        public double shovel;
        public double stator;
        public double rotor;
        public double[] reducer;
        public double[] clutch;
    }

    /// <summary>
    /// Read from passport.xml with XmlSerializer. F divided by 60 is the frequency around which
    /// calc searches for FO. RF, KF and NKF are the half-widths getFreq returns for different
    /// harmonic types, and CF is the percent-of-maximum threshold for the peak searches.
    /// </summary>
    public class Passport
    {
        public string name;
        public string Num;
        public double F;
        public double Power;
        public double Overhaul;
        public double ChF;
        public double RF;
        public double KF;
        public double NKF;
        public double CF;
        public List<Bearing> bearing;
        public List<Units> units;
        public int ChNum = 0x40;
        public int RMS_F_From;
        public int RMS_F_To;

        /// <summary>
        /// Creating both lists here means a passport that failed to load has empty bearing and unit
        /// lists rather than null ones.
        /// </summary>
        public Passport()
        {
            this.bearing = new List<Bearing>();
            this.units = new List<Units>();
        }

        ~Passport()
        {
            this.bearing.Clear();
            this.units.Clear();
        }
    }
}
