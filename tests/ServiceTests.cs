/*
 * Exercises the Varioskan Flash session and execution services against a simulator with one
 * photometric module on tray code 2. xUnit creates a new instance for each test, so the session
 * and simulator start empty each time. Repository.Instance is static, though, so its tray heights
 * and settings persist from one test to the next.
 */
using System;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.FileStorage;
using Brimerel.MIP.Reader.VarioskanFlash.ApplicationServices;
using Xunit;

/// <summary>
/// Runs the Varioskan Flash services as the platform joins them.
/// </summary>
public class ServiceTests
{
    private readonly InstrumentSimulator simulator = new InstrumentSimulator { PlateTrayCode = 2 };
    private readonly Session session = new Session { Protocol = new Protocol() };
    private readonly SessionService service = new SessionService(null, null, null);

    public ServiceTests()
    {
        simulator.Modules.Add("Photometric");
        session.Instrument = simulator;
    }

    [Fact]
    public void ExecuteAddsPlcStepsAndHandsStoredSettingsToEngine()
    {
        // Key 2 matches the simulator's PlateTrayCode of 2.
        Repository.Instance.TrayZHights[2] = 7.25m;
        Repository.Instance.StoredApplicationSettings.CheckPlateBeforeExecution = true;
        session.Protocol.Steps.Add(new Step { Name = "Photometric", Wavelength = 450, PathlengthCorrection = true });
        // The 450 nm step requests pathlength correction, so the 977 and 900 nm steps follow it in
        // the log.
        Assert.Equal(new[] { "Photometric 450 nm", "Photometric 977 nm", "Photometric 900 nm" }, new ExecutionService(simulator, null, null, null, null).Execute(session));
        // The count of 3 includes the appended steps. Plate-in and compensation stay false because
        // only CheckPlateBeforeExecution is set here.
        Assert.Equal("3 steps, tray height 7.25, plate in False, compensation False, check True", simulator.Executed);
    }

    [Fact]
    public void UnsupportedStepIsRefusedByExecuteAndMarkedInExecutionLog()
    {
        session.Protocol.Steps.Add(new Step { Name = "Luminometric" });
        // The checker throws, naming the unsupported step, before the engine runs; that is why
        // Executed stays null.
        Assert.Contains("Luminometric", Assert.Throws<Exception>(() => new ExecutionService(simulator, null, null, null, null).Execute(session)).Message);
        Assert.Null(simulator.Executed);
        // Building the log runs no check, so the unsupported step is still listed, flagged.
        Assert.Equal(new[] { "Luminometric 0 nm (not supported)" }, service.GetExecutionLog(session));
    }

    [Fact]
    public void ProtocolManagerAddsOnlySupportedSteps()
    {
        IStepManager manager = service.GetProtocolManager(session.Protocol, service.GetProtocolRules(session));
        Step step = manager.AddStep("Photometric", 450);
        // The refused step returns null and is not added, so Steps holds only the photometric
        // step.
        Assert.Null(manager.AddStep("Luminometric", 0));
        Assert.Equal(new[] { step }, session.Protocol.Steps);
    }

    [Fact]
    public void ResultManagerAddsOnlyResultsAtMeasuredWavelengths()
    {
        session.Protocol.Steps.Add(new Step { Name = "Photometric", Wavelength = 450 });
        IResultManager manager = service.GetResultManager(session.Protocol, service.GetResultRules(session));
        Step result = manager.AddStep("Photometric", 450);
        // No protocol step measures 600 nm, so this result is refused.
        Assert.Null(manager.AddStep("Photometric", 600));
        Assert.Equal(new[] { result }, session.Protocol.Results);
    }
}
