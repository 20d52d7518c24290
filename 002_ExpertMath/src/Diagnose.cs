/*
 * Builds a script from a rules text, fills in computed numbers, evaluates it as JScript and
 * returns the result. loadRules must run first: it fills the shared static program string that
 * doRules reads. doRules copies the text, and each segment between a pair of '$' signs goes to
 * parseFunc. parseFunc splits the segment on underscores, calls lib.calc and pastes the number
 * back in as text.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Globalization;
using Microsoft.JScript.Vsa;
using Microsoft.JScript;

namespace ExpertMath
{
    public class Diagnose
    {
        /// <summary>
        /// Stays empty until a load succeeds, so doRules would then evaluate an empty script.
        /// </summary>
        static string program = "";

        static public bool loadRules(string path)
        {
            try
            {
                // The file name is appended directly, so path needs a trailing separator.
                using (StreamReader s = new StreamReader(path + "rules.txt", Encoding.GetEncoding("windows-1251")))
                {
                    program = s.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return false;
            };
            return true;
        }

        static string parseFunc(MathLib lib, string func)
        {
            try
            {
                string[] param = Regex.Split(func, "_");
                string trans_type = param[0];
                // A comma becomes a dot so "1,5" parses as 1.5 under the invariant culture.
                double harm_num = System.Convert.ToDouble(param[1].Replace(',', '.'), CultureInfo.InvariantCulture);
                string harm_type = param[2];
                int bear_num = System.Convert.ToInt16(param[3]);
                string pos = param[4];
                int unit_num = System.Convert.ToInt16(param[5]);
                string sig_type = param[6];
                //выделяем введённую гармонику
                try 
                {
                    // Without a valid eighth and ninth field the extra harmonic is reset, so one
                    // segment's values never carry into the next.
                    if (param.Length > 7)
                    {
                        lib.add_harm_num = System.Convert.ToDouble(param[7].Replace(',', '.'), CultureInfo.InvariantCulture);
                        lib.add_harm_type = param[8];
                    }
                    else
                    {
                        lib.add_harm_num = 0;
                        lib.add_harm_type = "";
                    }
                }
                catch
                {
                    lib.add_harm_num = 0;
                    lib.add_harm_type = "";
                };

                double new_value = lib.calc(trans_type, harm_num, harm_type, bear_num, pos, unit_num, sig_type);
                // This rounds to three decimals, e.g. 2.34567 gives "2.346"; a comma separator
                // would split JScript arguments, hence the replace.
                string res = string.Format("{0:0.###}", new_value);
                return res.Replace(',','.');
            }
            catch (Exception)
            {
                // A malformed segment, such as one with fewer than seven fields, yields "0".
                return "0";
            };

        }
        static public bool doRules(MathLib lib, out string res)
        {
            // State 0 copies text and state 1 collects a segment; if a '$' is never closed, the
            // text after it is dropped.
            int state = 0;
            string stroka = "";
            string prof = "";

            //парсим правила
            for (int i = 0; i < program.Length; i++)
            {
                switch (state)
                {
                    case 0: 
                        if (program[i] == '$') { state = 1; } else { stroka += program[i]; };
                        break;
                    case 1: 
                        if (program[i] == '$') { stroka += parseFunc(lib, prof); prof = ""; state = 0; } else { prof += program[i]; };
                        break;
                };
            };

            VsaEngine ve = VsaEngine.CreateEngine();

            try
            {
                res = Eval.JScriptEvaluate(stroka, ve).ToString();
                res = res.Replace(',', '\n');
                return true;
            }
            catch (Exception ex)
            {
                // On failure res holds the stack trace instead of a result.
                res = ex.StackTrace;
                return false;
            }
            finally
            {
                ve.Close();
            };
        }
    }
}
