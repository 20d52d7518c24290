/*
 * Represents one harmonic for display: either a named entry with a type and zero frequency, or a
 * plain frequency whose text is the number followed by a unit resource. Color starts black and can
 * be changed later.
 */
using System;
using System.Drawing;
using Localization;

namespace ExpertView
{
	public class Harmonic
	{
        public string Type { get; }
        public double Freq { get; }
        public string Text { get; }
        public Color Color { get; set; }
        public Harmonic(string text, string type)
		{
            Type = type;
            Freq = 0;
            Text = text;
            Color = Color.Black;
        }
        public Harmonic(double freq)
        {
            Type = null;
            Freq = freq;
            Text = freq.ToString() + " " + Resources.Гц;
            Color = Color.Black;
        }
    }
}
