using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.VarioskanFlash.Domain
{
    /// <summary>
    /// Allows the results at a wavelength that a step of the session's protocol measures.
    /// </summary>
    public class VarioResultRules : IResultRules
    {
        private readonly Session session;

        public VarioResultRules(Session session)
        {
            this.session = session;
        }

        /// <summary>
        /// Only wavelengths are compared, not names, and steps are read at each call. E.g. a step
        /// at 450 allows a result at 450, not at 600.
        /// </summary>
        public bool IsAllowed(Step step)
        {
            return session.Protocol.Steps.Exists(measured => measured.Wavelength == step.Wavelength);
        }
    }
}
