// Stand-in for the MIP platform and the Varioskan Flash instrument, which are outside this project.
using System.Collections.Generic;
using Brimerel.MIP.Platform.ApplicationServices;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Platform.Domain
{
    public class Session
    {
        public Protocol Protocol { get; set; }
        public IInstrument Instrument { get; set; }
    }

    public class Protocol
    {
        public List<Step> Steps { get; } = new List<Step>();
        public List<Step> Results { get; } = new List<Step>();
    }

    public class Step
    {
        public string Name { get; set; }
        public int Wavelength { get; set; }
        public bool PathlengthCorrection { get; set; }
    }

    public interface IInstrument
    {
        byte PlateTrayCode { get; }
        IList<string> Modules { get; }
    }

    public interface IDomainStepCreator
    {
        Step CreateStep(string name, int wavelength);
    }

    public interface IStepManager
    {
        Step AddStep(string name, int wavelength);
    }

    public interface IResultManager : IStepManager
    {
    }

    public interface IProtocolRules
    {
        bool IsAllowed(Step step);
    }

    public interface IResultRules : IProtocolRules
    {
    }
}

namespace Brimerel.MIP.Platform.FileStorage
{
    public class ApplicationSettings
    {
        public bool OpticalResponseCompensation { get; set; }
        public bool LeavePlateInAfterExecution { get; set; }
        public bool CheckPlateBeforeExecution { get; set; }
    }

    public class Repository
    {
        public static Repository Instance { get; } = new Repository();
        public ApplicationSettings StoredApplicationSettings { get; } = new ApplicationSettings();
        public Dictionary<int, decimal> TrayZHights { get; } = new Dictionary<int, decimal>();

        public decimal GetTrayZHight(int trayCode)
        {
            return TrayZHights[trayCode];
        }
    }
}

namespace Brimerel.MIP.Platform.ApplicationServices
{
    public interface ILog
    {
    }

    public interface IEventPublisher
    {
    }

    public interface IAuthorization
    {
    }

    public class ApplicationInformation
    {
    }

    public class ExecutionLog : List<string>
    {
    }

    public interface IPreExecutionChecker
    {
        void Check(Session session);
    }

    public interface IExecutionEngine
    {
        IInstrument GetActualInstrument();
        void ExecuteSession(Session session, bool leavePlateIn, decimal trayHight, bool opticalResponseCompensation, bool checkPlate);
    }

    public abstract class ExecutionService
    {
        protected ExecutionService(IExecutionEngine engine, ILog log, IEventPublisher eventPublisher, IAuthorization authorization, ApplicationInformation appInfo)
        {
            Engine = engine;
        }

        protected IExecutionEngine Engine { get; }
        protected IPreExecutionChecker PreExecutionChecker { get; set; }

        protected abstract void ExecutePreparationFunction(Session session);
        protected abstract void ExecuteFunction(Session session);
        protected abstract void InitializePreExecutionChecker();
        protected abstract IDomainStepCreator GetDomainStepCreator();
        protected abstract void FillViewData(ExecutionLog log, Session session);

        public ExecutionLog Execute(Session session)
        {
            InitializePreExecutionChecker();
            PreExecutionChecker.Check(session);
            ExecutePreparationFunction(session);
            ExecuteFunction(session);
            ExecutionLog log = new ExecutionLog();
            FillViewData(log, session);
            return log;
        }
    }
}

namespace Brimerel.MIP.Reader.Domain
{
    public class ReaderProtocolManager : IResultManager
    {
        private readonly IDomainStepCreator creator;
        private List<Step> steps;
        private IProtocolRules rules;

        public ReaderProtocolManager(IDomainStepCreator creator)
        {
            this.creator = creator;
        }

        public void EditProtocol(Protocol protocol, IProtocolRules rules)
        {
            steps = protocol.Steps;
            this.rules = rules;
        }

        public void EditProtocol(Protocol protocol, IResultRules rules)
        {
            steps = protocol.Results;
            this.rules = rules;
        }

        public Step AddStep(string name, int wavelength)
        {
            Step step = creator.CreateStep(name, wavelength);
            if (!rules.IsAllowed(step))
            {
                return null;
            }
            steps.Add(step);
            return step;
        }
    }

    public class ReaderResultManager : ReaderProtocolManager
    {
        public ReaderResultManager(IDomainStepCreator creator) : base(creator)
        {
        }
    }
}

namespace Brimerel.MIP.Reader.ApplicationServices
{
    public abstract class SessionService
    {
        protected SessionService(ILog log, IEventPublisher eventPublisher, IAuthorization authorization)
        {
        }

        public abstract IStepManager GetProtocolManager(Protocol protocol, IProtocolRules rules);
        public abstract IProtocolRules GetProtocolRules(Session session);
        public abstract IResultRules GetResultRules(Session session);
        public abstract IResultManager GetResultManager(Protocol protocol, IResultRules rules);
        protected abstract void FillViewData(ExecutionLog log, Session session);

        public ExecutionLog GetExecutionLog(Session session)
        {
            ExecutionLog log = new ExecutionLog();
            FillViewData(log, session);
            return log;
        }
    }
}

public class InstrumentSimulator : IExecutionEngine, IInstrument
{
    public byte PlateTrayCode { get; set; }
    public IList<string> Modules { get; } = new List<string>();
    public string Executed { get; private set; }

    public IInstrument GetActualInstrument()
    {
        return this;
    }

    public void ExecuteSession(Session session, bool leavePlateIn, decimal trayHight, bool opticalResponseCompensation, bool checkPlate)
    {
        Executed = $"{session.Protocol.Steps.Count} steps, tray height {trayHight}, plate in {leavePlateIn}, compensation {opticalResponseCompensation}, check {checkPlate}";
    }
}
