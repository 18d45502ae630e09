using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.VarioskanFlash.Domain
{
    /// <summary>
    /// Tells which steps an instrument can measure with its installed modules.
    /// </summary>
    public class InstrumentCapability
    {
        private readonly IInstrument instrument;

        public InstrumentCapability(IInstrument instrument)
        {
            this.instrument = instrument;
        }

        /// <summary>
        /// With the simulator's List&lt;string&gt;, the step name must equal a module name exactly,
        /// including case.
        /// </summary>
        public bool Supports(Step step)
        {
            return instrument.Modules.Contains(step.Name);
        }
    }
}
