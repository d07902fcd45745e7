using System.Collections.Generic;

namespace LORVAVEX.MINETRA.WinForms.Common
{
    /// <summary>
    /// A menu option started from the command line: its key and the parameters that follow it.
    /// </summary>
    public abstract class BaseMenuOptions
    {
        protected List<string> m_ParameterList;

        public string OptionKeys { get; private set; }

        public List<string> ParameterList
        {
            get { return m_ParameterList; }
            set { m_ParameterList = value; }
        }

        protected BaseMenuOptions(string OptionKey)
        {
            OptionKeys = OptionKey;
        }

        public abstract void PerformOption();
    }
}
