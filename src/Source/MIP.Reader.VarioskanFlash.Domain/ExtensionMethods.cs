/*
 * Extension helpers that report whether any protocol step requests pathlength correction, append
 * the two extra photometric steps that correction measures, and write one log line per protocol
 * step. A line is flagged when the instrument's modules lack the step's name. The protocol gains
 * the extra steps only when the creator returns both.
 */
using Brimerel.MIP.Platform.ApplicationServices;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.VarioskanFlash.Domain
{
    /// <summary>
    /// Pathlength correction and execution log extensions for Varioskan Flash.
    /// </summary>
    public static class ExtensionMethods
    {
        public static bool IsPlcMeasurement(this Protocol protocol)
        {
            return protocol.Steps.Exists(step => step.PathlengthCorrection);
        }

        public static bool AddPlcMeasurementSteps(this Protocol protocol, IDomainStepCreator creator)
        {
            // Water peak and reference wavelengths
            Step water = creator.CreateStep("Photometric", 977);
            Step reference = creator.CreateStep("Photometric", 900);
            // Both steps are checked before either is added, so a null from the creator leaves
            // Steps unchanged.
            if (water == null || reference == null)
            {
                return false;
            }
            protocol.Steps.Add(water);
            protocol.Steps.Add(reference);
            return true;
        }

        public static void FillViewData(this ExecutionLog log, Session session, InstrumentCapability capability)
        {
            foreach (Step step in session.Protocol.Steps)
            {
                // Example: a "Luminometric" step at 0 nm on a photometric-only instrument gives
                // "Luminometric 0 nm (not supported)". An empty protocol adds no lines.
                log.Add(step.Name + " " + step.Wavelength + " nm" + (capability.Supports(step) ? "" : " (not supported)"));
            }
        }
    }
}
