/*
 * Hands out the one SessioDto given at construction; every GetSessio call returns that same
 * instance.
 */
using MyApp.Application.Features.SessioFeatures.Projections;

namespace MyApp.Application.Infrastructure.Auth
{
    public interface ISessioInfoService
    {
        SessioDto GetSessio();
    }

    public class SessioInfoService(SessioDto sessio) : ISessioInfoService
    {
        public SessioDto GetSessio() => sessio;
    }
}
