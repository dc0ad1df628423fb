using System.Collections.Generic;

namespace AltaVel
{
    /// <summary>
    /// An application that SingleInstance keeps to one process: a later start hands its command
    /// line to the running one.
    /// </summary>
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}
