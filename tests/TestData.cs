using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ExpertMath;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExpertTests
{
    /// <summary>
    /// Makes a data root as the program lays it out: Data\unit\passport.xml and samples named
    /// dd_MM_yyyy_HH_mm_ss_fff.bin, each a 25,000-point sine on bearing "Подшипник 1", vertical
    /// and horizontal.
    /// </summary>
    public static class TestData
    {
        public const string Point = "Подшипник 1";

        public static string NewRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "expert_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Data"));
            return root;
        }

        public static Passport NewPassport()
        {
            Passport passport = new Passport { name = "Насос", F = 3000, RF = 2, CF = 0, NKF = 2, KF = 2 };
            passport.bearing.Add(new Bearing { name = Point, mark = "6205", verticalOn = true, horizontalOn = true, unit = new Units { shovel = 6, rotor = 30 } });
            return passport;
        }

        public static MathLib.Sample NewSample(double freqHz, short amplitude)
        {
            MathLib.Channel channel = new MathLib.Channel { name = Point, v_exists = true, h_exists = true };
            channel.v_value = new short[25000];
            channel.h_value = new short[25000];
            for (int i = 0; i < 25000; i++)
            {
                channel.v_value[i] = (short)(amplitude * Math.Sin(2 * Math.PI * freqHz * i / 25000.0));
                channel.h_value[i] = (short)(amplitude / 2 * Math.Cos(2 * Math.PI * freqHz * i / 25000.0));
            }
            return new MathLib.Sample { F = 3000, channel = new List<MathLib.Channel> { channel } };
        }

        /// <summary>
        /// A unit folder with its passport and one sample a date; returns the sample paths.
        /// </summary>
        public static string[] NewUnit(string root, string unit, params DateTime[] dates)
        {
            string unitDir = Path.Combine(root, "Data", unit);
            Directory.CreateDirectory(unitDir);
            CommonUtils.savePassport_ToAbsPath(NewPassport(), unitDir);
            string[] files = new string[dates.Length];
            for (int i = 0; i < dates.Length; i++)
            {
                files[i] = Path.Combine(unitDir, CommonUtils.GetSampleFileNameWithoutExtensionFromSampleFileDt(dates[i]) + ".bin");
                CommonUtils.saveSample(NewSample(50, (short)(3000 + 1000 * i)), files[i]);
            }
            return files;
        }

        /// <summary>
        /// A private field of a form or control, as the tests reach its parts.
        /// </summary>
        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>
        /// A private or protected method of a form or control, as the program's own events call it.
        /// </summary>
        public static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
        }

        /// <summary>
        /// A mouse event of a control at the centre of a rectangle, as a user's press, move or release.
        /// </summary>
        public static void Mouse(Control control, string handler, MouseButtons button, Rectangle rect)
        {
            Call(control, handler, new MouseEventArgs(button, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0));
        }
    }
}
