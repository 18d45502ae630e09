using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.VarioskanFlash.Domain
{
    /// <summary>
    /// Allows the protocol steps that the session's instrument supports.
    /// </summary>
    public class ProtocolRules : IProtocolRules
    {
        private readonly InstrumentCapability capability;

        /// <summary>
        /// Captures session.Instrument now: a later swap of the instrument is not seen, but changes
        /// to its module list are.
        /// </summary>
        public ProtocolRules(Session session)
        {
            capability = new InstrumentCapability(session.Instrument);
        }

        public bool IsAllowed(Step step)
        {
            return capability.Supports(step);
        }
    }
}
