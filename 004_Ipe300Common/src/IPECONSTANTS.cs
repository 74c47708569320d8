/*
 * Holds three read-only strings that name environment variables; each name ends in _DIR.
 */
using Ipe300Communication;
using System;

namespace Ipe300Common
{
    public static class IPECONSTANTS
    {
        public static readonly String ENV_ALL300G_DIR = "LANDABEX_ALL300GV2_DIR";
        public static readonly String ENV_IPE300G_DIR = "LANDABEX_IPE300GV2_DIR";
        public static readonly String ENV_UFS300G_DIR = "LANDABEX_UFS300_DIR";
    }
}
