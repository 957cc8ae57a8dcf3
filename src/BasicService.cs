/*
 * Bundles the location and materiel services behind one injected object, so callers take one
 * dependency; the container supplies both.
 */
using DORDEBEX_IBasicService;

namespace GalvaRex
{
    public class BasicService : IBasicService
    {
        public ILocationInfoService LocationInfoService { get; }
        public IMaterielInfoService MaterielInfoService { get; }

        public BasicService(ILocationInfoService locationInfoService, IMaterielInfoService materielInfoService)
        {
            LocationInfoService = locationInfoService;
            MaterielInfoService = materielInfoService;
        }
    }
}
