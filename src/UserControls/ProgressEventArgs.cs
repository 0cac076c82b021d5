using System;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// Carries the state the wizard gives the Next button.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public bool Abilita { get; }

        public ProgressEventArgs(bool abilita)
        {
            Abilita = abilita;
        }
    }
}
