/*
 * Builds a simulator with photometric and fluorometric modules on tray code 1, with a stored tray
 * height for that code. It then edits the session's protocol and results through the session
 * service's managers, executes the session, and prints each execution log line and the simulator's
 * run summary.
 */
using System;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.FileStorage;
using Brimerel.MIP.Reader.VarioskanFlash.ApplicationServices;

/// <summary>
/// Does the MIP platform's part: runs the services on a simulated Varioskan Flash.
/// </summary>
public class Program
{
    public static void Main()
    {
        InstrumentSimulator simulator = new InstrumentSimulator { PlateTrayCode = 1 };
        simulator.Modules.Add("Photometric");
        simulator.Modules.Add("Fluorometric");
        // The key must equal the simulator's PlateTrayCode; the tests pair tray code 2 with key 2
        // and expect that height to reach the engine.
        Repository.Instance.TrayZHights[1] = 12.5m;
        Session session = new Session { Protocol = new Protocol(), Instrument = simulator };
        SessionService service = new SessionService(null, null, null);
        IStepManager protocol = service.GetProtocolManager(session.Protocol, service.GetProtocolRules(session));
        // Per the tests, a step with PathlengthCorrection makes execution append 977 and 900 nm
        // photometric steps, so the engine sees three steps.
        protocol.AddStep("Photometric", 450).PathlengthCorrection = true;
        // AddStep returns null when the rules refuse a step. Luminometric is not among the
        // simulator's modules, so nothing is added.
        if (protocol.AddStep("Luminometric", 0) == null)
        {
            Console.WriteLine("Luminometric refused: no such module");
        }
        // Allowed only because a protocol step already measures 450 nm. The result goes into
        // Protocol.Results, not Steps.
        service.GetResultManager(session.Protocol, service.GetResultRules(session)).AddStep("Photometric", 450);
        foreach (string line in new ExecutionService(simulator, null, null, null, null).Execute(session))
        {
            Console.WriteLine(line);
        }
        Console.WriteLine(simulator.Executed);
    }
}
