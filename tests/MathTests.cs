/*
 * Tests ExpertMath on samples that TestData builds: loading a saved sample into channels, spectral
 * peak searches in frequency windows, the Hilbert envelope, FFT phase, band RMS, bearing defect
 * frequencies, and running a rules script through Diagnose against a computed MathLib. Each test
 * makes its own temporary root through TestData.NewRoot, so no files are shared between tests. The
 * expected numbers come from TestData's 25,000-point record at 25,000 Hz, where each spectrum bin
 * is 1 Hz and a 50 Hz sine peaks at index 50 of 12,500 bins. Culture changes are undone in the
 * same test, because tests in this assembly run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ExpertMath;
using Xunit;

namespace ExpertTests
{
    public class MathTests
    {
        [Fact]
        public void LoadSample_ComputesChannelsOfASavedSample()
        {
            // NewUnit returns one path for each date. The first sample is written with amplitude
            // 3000 (3000 + 1000 × 0), which gives the 10 and 5 m/s² expected below.
            string file = TestData.NewUnit(TestData.NewRoot(), "unit", new DateTime(2026, 1, 2, 3, 4, 5))[0];

            MathLib.CalculatedSampleData data = MathLib.LoadSample(file);

            // TestData writes a single channel that has both vertical and horizontal values.
            // LoadSample splits it into two channels, with the vertical one first.
            Assert.Equal(2, data.channels.Length);
            Assert.Equal(new[] { MathLib.Direction.VERTICAL, MathLib.Direction.HORIZONTAL }, new[] { data.channels[0].direction, data.channels[1].direction });
            foreach (MathLib.CalculatedSampleChannel channel in data.channels)
            {
                Assert.Equal(TestData.Point, channel.point);
                Assert.Equal(25000, channel.freq);
                // 12,500 is half of the 25,000 points. At one bin per hertz, the 50 Hz sine must
                // peak at index 50 in both the spectrum and ssp.
                Assert.Equal(12500, channel.sp.Length);
                int peak = Array.IndexOf(channel.sp, Max(channel.sp));
                Assert.Equal(50, peak);
                Assert.Equal(50, Array.IndexOf(channel.ssp, Max(channel.ssp)));
                // These three arrays are only checked for being filled with something above zero.
                Assert.True(Max(channel.saccel) > 0 && Max(channel.paccel) > 0 && Max(channel.psp) > 0);
            }
            // 3000 / 300 = 10 m/s² on the vertical channel, 5 on the horizontal.
            Assert.Equal(10, Max(data.channels[0].sp), 1);
            Assert.Equal(5, Max(data.channels[1].sp), 1);

            // A direction whose values are present but empty is left out, as the channel names are.
            MathLib.Sample sample = TestData.NewSample(50, 3000);
            // h_exists stays true and only the array is emptied. Saving to the same path replaces
            // the first sample.
            sample.channel[0].h_value = new short[0];
            CommonUtils.saveSample(sample, file);
            Assert.Equal(MathLib.Direction.VERTICAL, MathLib.LoadSample(file).channels.Single().direction);
        }

        [Fact]
        public void LoadSample_ThrowsOnAnUnreadableFile()
        {
            // This is plain text in place of a sample. ThrowsAny accepts any exception type, so
            // the test fixes only that loading fails, not how it fails.
            string file = Path.Combine(TestData.NewRoot(), "broken.bin");
            File.WriteAllText(file, "not a sample");
            Assert.ThrowsAny<Exception>(() => MathLib.LoadSample(file));
        }

        [Fact]
        public void FindHarmonicF_FindsTheRunningFrequencyWithinItsWindow()
        {
            double[] sp = new double[12500];
            // In the 48..52 Hz window, bin 51 (3) beats bin 49 (1), so 51 is returned. Bin 60
            // holds the largest value, 9, but lies outside the window.
            sp[49] = 1; sp[51] = 3; sp[60] = 9;
            // 3000 rpm = 50 Hz, window ±2 Hz: the peak at 60 Hz lies outside it.
            Assert.Equal(51, MathLib.findHarmonicF(ref sp, 1, 25000, 50, 2, 0));
        }

        [Fact]
        public void Transforms_EnvelopePhaseAndBands()
        {
            // This is one second at 25,000 points per second: exactly 50 cycles of each wave.
            double[] sine = new double[25000], cosine = new double[25000], envelope = new double[25000];
            for (int i = 0; i < sine.Length; i++)
            {
                sine[i] = Math.Sin(2 * Math.PI * 50 * i / 25000.0);
                cosine[i] = -Math.Cos(2 * Math.PI * 50 * i / 25000.0);
            }
            // The envelope of a steady sine is its amplitude.
            MathLib.hilbert(ref envelope, ref sine);
            // The first and last 1000 points are not checked. The middle 23,000 must equal 1 to
            // six decimal places.
            Assert.All(envelope.Skip(1000).Take(23000), v => Assert.Equal(1, v, 6));
            // A negative cosine lies at 180°, not folded back to 0°.
            double[] amp = new double[12500], phase = new double[12500];
            MathLib.fft(ref amp, ref cosine, ref phase, false);
            // Math.Abs lets the phase pass as either +180 or −180.
            Assert.Equal(180, Math.Abs(phase[50]), 3);

            // Windows reaching below 0 Hz start at the first bin.
            double[] sp = Enumerable.Repeat(0.01, 12500).ToArray();
            // The spectrum is a 0.01 floor with a single spike of 1 at bin 2. The 2 Hz search with
            // a half-width of 5 reaches down to −3 Hz.
            sp[2] = 1;
            MathLib lib = new MathLib();
            Assert.Equal(1, lib.findHarmonicC(ref sp, 25000, 2, 5));
            // findEnvelope is only required to give a positive value for the same spectrum.
            Assert.True(lib.findEnvelope(ref sp, 1, 25000, 2) > 0);

            // A band's RMS doubles when the spectrum does, its edge bins included.
            double[] ones = Enumerable.Repeat(1.0, 12500).ToArray(), twos = Enumerable.Repeat(2.0, 12500).ToArray();
            double[] bands1 = new double[12500], bands2 = new double[12500];
            MathLib.powerPeriods(ref bands1, ref ones, 25000, 2);
            MathLib.powerPeriods(ref bands2, ref twos, 25000, 2);
            // For a flat spectrum, the ratio must be exactly 2 at any band. Index 30 is just one
            // band checked.
            Assert.Equal(2, bands2[30] / bands1[30], 6);
        }

        [Fact]
        public void GetFreq_BearingHarmonicIsItsFactorTimesTheRunningFrequency_UnknownTypeIsZero()
        {
            // The library holds one mark, "6205". Its factors are kept apart (5.4, 3.6, 2.4, 0.4)
            // so the chosen one can be told from the others.
            List<BearingParam> bearings = new List<BearingParam> { new BearingParam { name = "6205", BPFI = 5.4, BPFO = 3.6, BSF = 2.4, FTF = 0.4 } };
            Passport passport = TestData.NewPassport();
            double percent = 0;
            bool filtered = false;

            // For type "PV", 50 Hz and the passport's bearing mark "6205", the result is 5.4 × 50
            // = 270. The call also sets percent to the passport's NKF (2).
            Assert.Equal(5.4 * 50, MathLib.getFreq(bearings, passport, "PV", 1, 1, 50, ref percent, ref filtered), 6);
            Assert.Equal(passport.NKF, percent);
            // An unknown harmonic type gives 0.
            Assert.Equal(0, MathLib.getFreq(bearings, passport, "XX", 1, 1, 50, ref percent, ref filtered));
            // A bearing whose mark is not in the library gives 0.
            passport.bearing[0].mark = "6310";
            Assert.Equal(0, MathLib.getFreq(bearings, passport, "PV", 1, 1, 50, ref percent, ref filtered));
        }

        [Fact]
        public void DoRules_GivesFindingsComputedFromTheSample_AndFalseOnABrokenRulesText()
        {
            // Output numbers are still passed through Replace(',', '.') below, so the test holds
            // whether the selected culture writes a comma or a point.
            CommonUtils.Set_Selected_Culture_For_CurrentThread();
            string root = TestData.NewRoot();
            string file = TestData.NewUnit(root, "unit", new DateTime(2026, 1, 2, 3, 4, 5))[0];
            // The script collects its findings in an array and ends with that array as its value.
            // doRules returns the findings as lines joined by "\n".
            File.WriteAllText(Path.Combine(root, "rules.txt"),
                "var r = []; if ($S_1_O_1_V_1_У$ > 5) r.push('СКЗ ' + $S_1_O_1_V_1_У$); r.push('Fo ' + $F_1_O_1_V_1_У$); r.push('Ao ' + $A_1_O_1_V_1_У$); r;",
                Encoding.GetEncoding("windows-1251"));
            MathLib lib = new MathLib { bp = new List<BearingParam> { new BearingParam { name = "6205", BPFI = 5.4 } }, passport = TestData.NewPassport() };
            // makeCalc must run before doRules, because the rules read the arrays it fills (accel,
            // sp) for the sample and its passport.
            Assert.True(lib.makeCalc(file, Path.Combine(Path.GetDirectoryName(file), "passport.xml")));

            // loadRules is given the root with a trailing separator, and reads rules.txt from it.
            Assert.True(Diagnose.loadRules(root + Path.DirectorySeparatorChar));
            string res;
            Assert.True(Diagnose.doRules(lib, out res));
            // The RMS of the vertical signal (about 10 / √2); the running frequency and its
            // amplitude come from the spectrum.
            string rms = string.Format("{0:0.###}", lib.findRMS(ref lib.accel[0])).Replace(',', '.');
            Assert.Equal("СКЗ " + rms + "\nFo 50\nAo " + string.Format("{0:0.###}", lib.sp[0][50]).Replace(',', '.'), res);

            // A harmonic number written with a point reads the same where the culture's decimal
            // separator is a point.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            File.WriteAllText(Path.Combine(root, "rules.txt"), "$A_1.0_O_1_V_1_У$", Encoding.GetEncoding("windows-1251"));
            Assert.True(Diagnose.loadRules(root + Path.DirectorySeparatorChar));
            Assert.True(Diagnose.doRules(lib, out res));
            Assert.Equal(string.Format(CultureInfo.InvariantCulture, "{0:0.###}", lib.sp[0][50]), res);
            // This puts back the culture that the earlier part used, so later tests run with it.
            CommonUtils.Set_Selected_Culture_For_CurrentThread();

            // This is a script with a syntax error. Loading still succeeds, and only doRules
            // reports the failure by returning false.
            File.WriteAllText(Path.Combine(root, "rules.txt"), "var r = [; $S_1_O_1_V_1_У$", Encoding.GetEncoding("windows-1251"));
            Assert.True(Diagnose.loadRules(root + Path.DirectorySeparatorChar));
            Assert.False(Diagnose.doRules(lib, out res));
        }

        [Fact]
        public void Loads_ThrowWhenTheFileIsMissing()
        {
            string root = TestData.NewRoot();
            Assert.ThrowsAny<Exception>(() => CommonUtils.loadStandart(Path.Combine(root, "standart.spk")));
            // Both loaders throw when their file or folder is missing, and do not return an empty
            // result.
            Assert.ThrowsAny<Exception>(() => CommonUtils.loadPassport_FromAbsPath(Path.Combine(root, "Data")));
        }

        /// <summary>
        /// On an empty array, Max returns double.MinValue.
        /// </summary>
        private static double Max(double[] values)
        {
            double max = double.MinValue;
            foreach (double v in values) if (v > max) max = v;
            return max;
        }
    }
}
