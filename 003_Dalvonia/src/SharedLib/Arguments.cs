using System;
using System.Collections.Generic;

namespace SharedLib
{
    /// <summary>
    /// The command line as named parameters: "-Name value", "--Name value", "-Name=value" or
    /// "-Name:value". A parameter with no value holds "true"; words before any parameter are
    /// joined under the empty name. Names are matched without regard to case.
    /// </summary>
    public class Arguments
    {
        public Dictionary<string, string> Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Arguments(string[] args)
        {
            string sPending = null;
            foreach (string sArg in args ?? new string[0])
            {
                if (sArg.Length > 1 && sArg[0] == '-')
                {
                    if (sPending != null)
                        Parameters[sPending] = "true";
                    string sName = sArg.TrimStart('-');
                    int nSplit = sName.IndexOfAny(new char[] { '=', ':' });
                    if (nSplit > 0)
                    {
                        Parameters[sName.Substring(0, nSplit)] = sName.Substring(nSplit + 1).Trim('"');
                        sPending = null;
                    }
                    else
                    {
                        sPending = sName;
                    }
                }
                else if (sPending != null)
                {
                    Parameters[sPending] = sArg.Trim('"');
                    sPending = null;
                }
                else
                {
                    string sLoose;
                    Parameters[string.Empty] = Parameters.TryGetValue(string.Empty, out sLoose) ? sLoose + " " + sArg : sArg;
                }
            }
            if (sPending != null)
                Parameters[sPending] = "true";
        }

        /// <summary>The value of the parameter, or null when it was not given.</summary>
        public string this[string sName]
        {
            get
            {
                string sValue;
                return Parameters.TryGetValue(sName, out sValue) ? sValue : null;
            }
        }

        public string GetValue(string sName)
        {
            return this[sName];
        }

        public int GetCount()
        {
            return Parameters.Count;
        }
    }
}
