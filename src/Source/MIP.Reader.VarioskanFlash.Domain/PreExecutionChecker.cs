using System;
using Brimerel.MIP.Platform.ApplicationServices;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.VarioskanFlash.Domain
{
    /// <summary>
    /// Checks before execution that the instrument supports every step of the protocol.
    /// </summary>
    public class PreExecutionChecker : IPreExecutionChecker
    {
        /// <summary>
        /// Throws on the first unsupported step and names it in the message; an empty protocol
        /// passes. The test expects nothing to reach the engine when this throws.
        /// </summary>
        public void Check(Session session)
        {
            InstrumentCapability capability = new InstrumentCapability(session.Instrument);
            foreach (Step step in session.Protocol.Steps)
            {
                if (!capability.Supports(step))
                {
                    throw new Exception("The instrument does not support the step " + step.Name);
                }
            }
        }
    }
}
