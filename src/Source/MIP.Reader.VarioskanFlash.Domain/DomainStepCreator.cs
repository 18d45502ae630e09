using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.VarioskanFlash.Domain
{
    /// <summary>
    /// Creates the steps of Varioskan Flash protocols and results.
    /// </summary>
    public class DomainStepCreator : IDomainStepCreator
    {
        /// <summary>
        /// Never returns null, so AddPlcMeasurementSteps always adds both steps with this creator.
        /// </summary>
        public Step CreateStep(string name, int wavelength)
        {
            return new Step { Name = name, Wavelength = wavelength };
        }
    }
}
