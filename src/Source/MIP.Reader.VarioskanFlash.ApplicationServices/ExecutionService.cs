using System;
using Brimerel.MIP.Platform.ApplicationServices;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.FileStorage;
using Brimerel.MIP.Reader.Domain;
using Brimerel.MIP.Reader.VarioskanFlash.Domain;

namespace Brimerel.MIP.Reader.VarioskanFlash.ApplicationServices
{
    /// <summary>
    /// ExecutionService class for Varioskan Flash
    /// </summary>
    public class ExecutionService : Brimerel.MIP.Platform.ApplicationServices.ExecutionService
    {
        #region Constructor
        /// <summary>
        /// ExecutionService constructor.
        /// </summary>
        /// <param name="engine">Object that executes sessions.</param>
        /// <param name="log">Object that creates log.</param>
        /// <param name="eventPublisher">Object that publishes events.</param>
        public ExecutionService(IExecutionEngine engine, ILog log, IEventPublisher eventPublisher, IAuthorization authorization, ApplicationInformation appInfo) : base(engine, log, eventPublisher, authorization, appInfo)
        {
        }
        #endregion

        #region Functions

        /// <summary>
        /// Executes functions defined for preparation mode.
        /// </summary>
        /// <param name="session">Session that should be prepared.</param>
        protected override void ExecutePreparationFunction(Session session)
        {
            // Add PLC measurement steps if needed
            if (session.Protocol.IsPlcMeasurement())
            {
                // This resolves to the override below, so the PLC steps are built by the Varioskan
                // Flash step creator.
                IDomainStepCreator creator = GetDomainStepCreator();
                // Runs only for PLC measurement protocols. A false return means the steps could
                // not be added to the protocol.
                if (!session.Protocol.AddPlcMeasurementSteps(creator))
                {
                    // A failed step insertion surfaces as an exception from preparation rather
                    // than being ignored.
                    throw new Exception("Could not add plc measurement steps");
                }
            }
        }

        /// <summary>
        /// Execute session.
        /// </summary>
        /// <param name="session"></param>
        protected override void ExecuteFunction(Session session)
        {
            // Settings are read on every execution, so a changed setting applies from the next
            // run. ExecuteSession takes these values by position, in the order plateTransport,
            // trayHight, opticalResponseCompensation, plateCheckBeforeExecution, so keep that
            // order when editing.
            bool opticalResponseCompensation = Repository.Instance.StoredApplicationSettings.OpticalResponseCompensation;
            // This setting is what gets passed as the plateTransport argument.
            bool plateTransport = Repository.Instance.StoredApplicationSettings.LeavePlateInAfterExecution;
            bool plateCheckBeforeExecution = Repository.Instance.StoredApplicationSettings.CheckPlateBeforeExecution;
            // Get tray hight to retrieve plate
            IInstrument instrument = base.Engine.GetActualInstrument();
            // The height is looked up by the tray code of the instrument in use, so it follows
            // whichever tray that instrument reports.
            decimal trayHight = Repository.Instance.GetTrayZHight(instrument.PlateTrayCode);
            // Execute
            base.Engine.ExecuteSession(session, plateTransport, trayHight, opticalResponseCompensation, plateCheckBeforeExecution);
        }
        #endregion

        #region PreExecutionChecker
        /// <summary>
        /// Initializes <see cref="PreExecutionChecker"/> if needed.
        /// </summary>
        protected override void InitializePreExecutionChecker()
        {
            // Each call assigns a new checker and replaces any previous one.
            PreExecutionChecker = new PreExecutionChecker();
        }
        #endregion

        #region Create protocol

        #region Domain object creation methods
        /// <summary>
        /// Returns domain step creator.
        /// </summary>
        /// <returns>Domain Step Creator</returns>
        protected override IDomainStepCreator GetDomainStepCreator()
        {
            // A new creator is returned on every call. The preparation step above relies on this
            // override.
            return new DomainStepCreator();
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
