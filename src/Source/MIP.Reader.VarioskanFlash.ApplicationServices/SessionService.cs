using Brimerel.MIP.Platform.ApplicationServices;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.ApplicationServices;
using Brimerel.MIP.Reader.Domain;
using Brimerel.MIP.Reader.VarioskanFlash.Domain;

namespace Brimerel.MIP.Reader.VarioskanFlash.ApplicationServices
{
    /// <summary>
    /// SessionService class for Varioskan Flash.
    /// </summary>
    public class SessionService : Brimerel.MIP.Reader.ApplicationServices.SessionService
    {
        #region Constructor
        /// <summary>
        /// SessionService constructor.
        /// </summary>
        /// <param name="log">Object that creates log.</param>
        /// <param name="eventPublisher">Object that publishes events.</param>
        public SessionService(ILog log, IEventPublisher eventPublisher, IAuthorization authorization)
            : base(log, eventPublisher, authorization)
        {
        }
        #endregion

        #region Protocol

        #region Protocol Manager
        /// <summary>
        /// GetProtocolManager creates and initializes a new ReaderProtocolManager instance to be used with a session.
        /// </summary>
        /// <param name="protocol">Protocol from the Session.</param>
        /// <param name="rules">Protocol rules main set to false for current specific language.</param>
        /// <returns>Protocol manager.</returns>
        public override IStepManager GetProtocolManager(Protocol protocol, IProtocolRules rules)
        {
            // The manager is given the Varioskan Flash step creator, so any steps it creates are
            // this instrument's domain steps.
            ReaderProtocolManager pManager = new ReaderProtocolManager(new DomainStepCreator());
            // The protocol and rules are bound before returning, so callers receive a manager
            // already editing this protocol.
            pManager.EditProtocol(protocol, rules);
            return pManager;
        }
        #endregion

        #region Protocol Rules
        /// <summary>
        /// GetProtocolRules is used to create protocol rules that are instrument specific.
        /// </summary>
        /// <param name="session">Session that holds steps to be checked by rules.</param>
        /// <returns>ProtocolRules object.</returns>
        public override IProtocolRules GetProtocolRules(Session session)
        {
           // A new rule set is created per session so the checks are judged against that session's
           // steps.
           return new ProtocolRules(session);
        }
        #endregion

        #endregion

        #region Result

        #region Result Rules
        /// <summary>
        /// Creates new IResultRules object.
        /// </summary>
        /// <param name="session">Session to judge result rules against.</param>
        /// <returns>IResultRules object.</returns>
        public override IResultRules GetResultRules(Session session)
        {
            // The instrument-specific result rules are created per session, like the protocol
            // rules above.
            return new VarioResultRules(session);
        }

        #endregion

        #region Result Manager
        /// <summary>
        /// GetResultManager creates and initializes a new ResultManager instance to be used with a session.
        /// </summary>
        /// <param name="protocol">Protocol from the Session.</param>
        /// <param name="rules">Result rules main set to false for current specific language.</param>
        /// <returns>Result manager.</returns>
        public override IResultManager GetResultManager(Protocol protocol, IResultRules rules)
        {
            // This mirrors the protocol manager: the same step creator type keeps result handling
            // consistent with the protocol's steps.
            ReaderResultManager rManager = new ReaderResultManager(new DomainStepCreator());
            // The protocol and result rules are bound here, so the returned manager is ready to
            // use without further setup.
            rManager.EditProtocol(protocol, rules);
            return rManager;
        }
        #endregion
        #endregion

        #region Fill View Data

        #region Execution log
        /// <summary>
        /// Method that fills the values needed for the execution log.
        /// </summary>
        /// <param name="log">Object that holds execution log.</param>
        /// <param name="session">The session that was used in the execution.</param>
        protected override void FillViewData(ExecutionLog log, Session session)
        {
            // Create instrumet capability
            InstrumentCapability capability = new InstrumentCapability(session.Instrument);
            // Fill the rest with extension methods
            log.FillViewData(session, capability);
        }
        #endregion

        #endregion
    }
}
