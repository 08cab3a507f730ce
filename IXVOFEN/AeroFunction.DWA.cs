/*
 * Chains activated-sludge sizing formulas into a staged calculation: small static helpers each
 * evaluate one balance term, and the Dictionary-returning methods call them in sequence and hand
 * every intermediate back under fixed string keys. DWAM229_tTSi steps the sludge age until the
 * computed tank volume meets the given VBB. DWAM229_VdVbbi takes parameters named after its
 * outputs (tTSa, XcsbBM, XCSBinertBM, CCSBabbZB) and steps the denitrification share until
 * DWAA131_X is near 1. Its SNO3Dist and OVC match the inputs of DWAM229_OV, whose hourly demand in
 * turn matches the inputs of DWAM229_SOTR, DWAM229_QLN and DWAM229_Q1. No method keeps state
 * between calls, so callers carry values forward themselves.
 */
using System;
using System.Collections.Generic;

namespace IXVOFEN
{
    public static partial class AeroFunction
    {
        // DWA-M_221 - Formel 67
        public static double DWAA131_tTS_ist(double VBB, double TSBBmittel, double TSUESmittel, double QUESmittel)
        {
            // Divides the tank solids mass by the daily excess-sludge solids. A zero product in
            // the denominator, from either factor, yields 0 instead of an infinity. Example: VBB
            // 1000, TSBBmittel 3, TSUESmittel 8, QUESmittel 50 gives 3000 / 400 = 7.5.
            if (TSUESmittel * QUESmittel != 0)
            {
                return VBB * TSBBmittel / (TSUESmittel * QUESmittel);
            }
            else
            {
                return 0;
            }
        }

        // DWA-M_221 - Formel 68
        public static double DWAA131_tTS_a(double PF, double TBB)
        {
            // Each degree below 15 multiplies the result by 1.103. Example: PF 1.45, TBB 12 gives
            // 4.93 x 1.103^3 = 4.93 x 1.3419 ≈ 6.62. DWAM229_tTSi stores this value as tTSa.
            return PF * 3.4 * System.Math.Pow(1.103, (15 - TBB));
        }

        // DWA-A_131
        // CSBx ZB = TSx ZB x (1 - f b) x 1,6  
        public static double DWAA131_XCSB_ZB(double XTSZB, double fB) // Es ist XTSZB (TSX ZULAUF)
        {
            // A negative result, reached when fB exceeds 1 or XTSZB is negative, is clamped to 0.
            // A NaN input also fails the comparison and returns 0. Example: XTSZB 200, fB 0.3
            // gives 200 x 1.6 x 0.7 = 224.
            if (XTSZB * 1.6 * (1 - fB) >= 0)
            {
                return XTSZB * 1.6 * (1 - fB);
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // S CSB,Z = C CSB,Z - X CSB,Z 
        public static double DWAA131_SCSB_ZB(double CCSBZB, double XCSBZB)
        {
            // The particulate part can exceed the total COD when inflow solids are high, so the
            // dissolved remainder is floored at 0 rather than going negative. Example: CCSBZB 600,
            // XCSBZB 224 gives 376.
            if (CCSBZB - XCSBZB >= 0)
            {
                return CCSBZB - XCSBZB;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // CCSB,Sinert,z = 0.05 * CCSB,Z
        public static double DWAA131_SCSB_inert_ZB(double CCSBZB)
        {
            // A fixed 5 % of the total COD counts as dissolved inert. Only a negative CCSBZB trips
            // the guard. Example: 600 gives 30.
            if (CCSBZB * 0.05 >= 0)
            {
                return 0.05 * CCSBZB;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // C CSB X = f a  x  (C CSB,Z - CSBS,Z)
        public static double DWAA131_XCSB_inert_ZB(double fA, double CCSBZB, double SCSBZB)
        {
            // In DWAM229_tTSi, CCSBZB - SCSBZB equals the particulate COD unless SCSBZB was
            // clamped at 0, so this takes the fraction fA of it. Example: fA 0.3, CCSBZB 600,
            // SCSBZB 376 gives 0.3 x 224 = 67.2.
            if (fA * (CCSBZB - SCSBZB) >= 0)
            {
                return fA * (CCSBZB - SCSBZB);
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // C CSB,ab,z = CCSB,Z - CSBSinert,Z - CSBXinert,Z
        public static double DWAA131_CCSB_abb_ZB(double CCSBZB, double SCSBinertZB, double XCSBinertZB)
        {
            // Removes both inert fractions from the total. If the inert parts add up to more than
            // the total, the remainder becomes 0. Example: 600 - 30 - 67.2 = 502.8.
            if (CCSBZB - SCSBinertZB - XCSBinertZB >= 0)
            {
                return CCSBZB - SCSBinertZB - XCSBinertZB;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // CCSB,la,z = f CSB x C CSB,ab,z
        public static double DWAA131_CCSB_la_ZB(double fCSB, double CCSBabbZB)
        {
            // Example: fCSB 0.2, CCSBabbZB 502.8 gives 100.56. Only a negative factor or negative
            // input reaches the 0 branch.
            if (fCSB * CCSBabbZB >= 0)
            {
                return fCSB * CCSBabbZB;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // X anorg,TS,z = fb  x  TSX,ZB
        public static double DWAA131_Xanorg_TS_ZB(double fB, double XTSZB)
        {
            // The argument order is fB first, the reverse of DWAA131_XCSB_ZB. Example: fB 0.3,
            // XTSZB 200 gives 60.
            if (fB * XTSZB >= 0)
            {
                return fB * XTSZB;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // XCSB,BM = (CCSB,ab,ZB x Y + CCSB,Dos x YCSB) x 1 / (1 + b x tTS x FT)
        public static double DWAA131_XCSB_BM(double CCSBabbZB, double Y, double CCSBDos, double YCSBDos, double b, double tTS, double FT)
        {
            // The denominator is zero only when b x tTS x FT is exactly -1, and then 0 is
            // returned. A longer sludge age or a higher FT shrinks the biomass through the decay
            // term. Example: CCSBabbZB 502.8, Y 0.67, no dosing, b 0.17, tTS 10, FT 1 gives 336.9
            // / 2.7 ≈ 124.8.
            if ((1 + b * tTS * FT) != 0)
            {
                return (CCSBabbZB * Y + CCSBDos * YCSBDos) * (1 / (1 + b * tTS * FT));
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // XCSB,inert,BM = 0,2 x XCSB,BM x b x tTS x FT
        public static double DWAA131_XCSB_inert_BM(double XCSBBM, double b, double tTS, double FT)
        {
            // The inert residue grows linearly with sludge age. There is no clamp, so negative
            // inputs give negative values. Example: 124.8 x 0.2 x 0.17 x 10 x 1 ≈ 42.4.
            return 0.2 * XCSBBM * b * tTS * FT;
        }

        // DWA-A_131
        // XorgN,BM = XCSB,BM x 0,07
        public static double DWAA131_XorgN_BM(double XCSBBM, double faktor = 0.07)
        {
            // DWAM229_tTSi passes its XorgNBM_Faktor argument as faktor. Example: 124.8 with the
            // default gives about 8.7.
            return faktor * XCSBBM;
        }

        // DWA-A_131
        // XorgN,inert = 0.03 x (XCSBinert_ZB + XCSBinert_BM)
        public static double DWAA131_XorgN_inert(double XCSBinertBM, double XCSBinertZB)
        {
            // The parameter order is BM first, ZB second. The sum is symmetric, so swapping them
            // does not change the result. Example: (42.4 + 67.2) x 0.03 ≈ 3.29.
            return 0.03 * (XCSBinertBM + XCSBinertZB);
        }

        // DWA-A_131
        // S NO3,D = C N,ZB - (S orgN,AN + S NH4,AN + S NO3,AN + X orgN,BM + X orgN,inert) - S NO3,ZB
        public static double DWAA131_SNO3D(double CNZB, double SorgNAN, double SNH4AN, double SNO3AN, double XorgNBM, double XorgNinert, double SNO3ZB)
        {
            // The nitrogen left for denitrification is the inflow minus effluent fractions,
            // biomass uptake, inert nitrogen and inflow nitrate. A shortfall returns 0 instead of
            // a negative load.
            if (CNZB - SorgNAN - SNH4AN - SNO3AN - XorgNBM - XorgNinert - SNO3ZB >= 0)
            {
                return CNZB - SorgNAN - SNH4AN - SNO3AN - XorgNBM - XorgNinert - SNO3ZB;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131
        // VD/VBB = 1 - tTSa / tTS
        public static double DWAA131_VD_VBB(double tTSa, double tTSg)
        {
            // tTSg is the total sludge age, and zero returns 0 rather than dividing. The result
            // turns negative when tTSa exceeds tTSg, and DWAM229_VdVbbi floors that at 0
            // afterwards. Example: tTSa 6.6, tTSg 12 gives 1 - 0.55 = 0.45.
            if (tTSg != 0)
            {
                return 1 - tTSa / tTSg;
            }
            else
            {
                return 0;
            }
        }

        // DWAA131
        // OVC = (CCSB,ab,ZB + CCSB,Dos - X CSB,BM - X CSB,inert,BM)
        public static double DWAA131_OVC(double CCSBabbZB, double CCSBdos, double XCSBBM, double XCSBinertBM)
        {
            // Degraded and dosed COD minus what stays in biomass and inert residue, floored at 0.
            // Example: 502.8 + 0 - 124.8 - 42.4 = 335.6.
            if (CCSBabbZB + CCSBdos - XCSBBM - XCSBinertBM >= 0)
            {
                return CCSBabbZB + CCSBdos - XCSBBM - XCSBinertBM;
            }
            else
            {
                return 0;
            }
        }

        // DWAA131 Gl 5.5.7
        // OVC,la = fCSB x CCSB,ab,ZB x (1 - Y) + CCSBDos x (1 - Y CSB,Dos) 
        public static double DWAA131_OVC_la_vorg(double fCSB, double CCSBabbZB, double Y, double CCSBdos, double YCSBdos)
        {
            // Used for process code 2 and for the upstream part of code 5 in DWAM229_VdVbbi and
            // DWAM229_SNO3Dist. Example: fCSB 0.2, CCSBabbZB 502.8, Y 0.67 and no dosing give
            // 100.56 x 0.33 ≈ 33.2.
            if (fCSB * CCSBabbZB * (1 - Y) + CCSBdos * (1 - YCSBdos) >= 0)
            {
                return fCSB * CCSBabbZB * (1 - Y) + CCSBdos * (1 - YCSBdos);
            }
            else
            {
                return 0;
            }
        }

        // DWAA131 Gl 5.5.14
        // OVC,la,int = CCSB,Dos x (1 - (YCSB,Dos))
        public static double DWAA131_OVC_la_int(double CCSBdos, double YCSBdos)
        {
            // Only dosed COD counts here. With CCSBdos 0 this returns 0, and process code 3 then
            // rests entirely on the volume-share term.
            if (CCSBdos * (1 - YCSBdos) >= 0)
            {
                return CCSBdos * (1 - YCSBdos);
            }
            else
            {
                return 0;
            }
        }

        // DWAA131 Gl 5.5.8
        // OVCD,vorg = 0,75 x (OVC,la + (OVC - OVC,la) x (VD / VBB)^0,68)
        public static double DWAA131_OVC_D_vorg(double OVCla, double OVC, double VDVBB)
        {
            // Raising the share to 0.68 lifts small shares more than a linear term would. A
            // negative share makes Math.Pow return NaN, which fails the comparison and returns 0.
            // Example: OVCla 200, OVC 400, VDVBB 0.45: 0.45^0.68 ≈ 0.581, so 0.75 x (200 + 200 x
            // 0.581) ≈ 237.2.
            if (0.75 * (OVCla + (OVC - OVCla) * System.Math.Pow(VDVBB, 0.68)) >= 0)
            {
                return (0.75 * (OVCla + (OVC - OVCla) * System.Math.Pow(VDVBB, 0.68)));
            }
            else
            {
                return 0;
            }
        }

        // DWAA131 Gl 5.5.15
        // OVCD,int = 0,75 x (OVC,la + (OVC - OVC,la) x (VD / VBB))
        public static double DWAA131_OVC_D_int(double OVCla, double OVC, double VDVBB)
        {
            // Linear in VDVBB, unlike the 0.68 power in DWAA131_OVC_D_vorg. Example: OVCla 200,
            // OVC 400, VDVBB 0.45 gives 0.75 x (200 + 90) = 217.5.
            if (0.75 * (OVCla + (OVC - OVCla) * VDVBB) >= 0)
            {
                return (0.75 * (OVCla + (OVC - OVCla) * VDVBB));
            }
            else
            {
                return 0;
            }
        }

        // DWAA131 Gl 5.5.13
        // X = OVCD / 2,86 / S NO3,D 
        public static double DWAA131_X(double OVCD, double SNO3D)
        {
            // DWAM229_VdVbbi iterates this ratio towards 1. A zero SNO3D returns 0. Example: OVCD
            // 237.2, SNO3D 83 gives 237.2 / 2.86 / 83 ≈ 0.999.
            if (SNO3D == 0)
            {
                return 0;
            }
            else
            {
                return OVCD / 2.86 / SNO3D;
            }
        }

        // DWAA131 Anlage 2
        // XCSB,UES = X CSB,ZB,inert + X CSB,BM + X CSB,inert,BM
        public static double DWAA131_XCSB_UES(double XCSBinertZB, double XCSBBM, double XCSBinertBM)
        {
            // Sums every particulate COD fraction without a clamp, so negative inputs pass
            // through. Example: 67.2 + 124.8 + 42.4 = 234.4.
            return XCSBinertZB + XCSBBM + XCSBinertBM;
        }

        // DWA-A_131
        // UESd,C = Q d,konz x (XCSB,inert,ZB / 1,33 + XCSB,BM / 1,3064 + XCSB,inertBM / 1,3064 + fb x TSx,ZB ) 
        public static double DWAA131_UESd_C(double Qdkonz, double XcsbInertZb, double XcsbBm, double XcsbInertBm, double fB, double XTSZB)
        {
            // Umrechnung in t/d
            return Qdkonz * (XcsbInertZb / 1.33 + (XcsbBm + XcsbInertBm) / 1.3064 + fB * XTSZB) / 1000;
        }

        // DWA-A_131
        // UESd = UESd,C  + UESd,P
        public static double DWAA131_UESd(double UESdC, double UESdP)
        {
            return UESdC + UESdP;
        }

        // DWA-A_131
        // TSBB = tTS x UESd / VBB
        public static double DWAA131_TSBB(double tTS, double UESd, double VBB)
        {
            // A zero VBB returns 0. The volume step inside DWAM229_tTSi is the same relation
            // solved for volume: tTS x UESd / TSBB.
            if (VBB != 0)
            {
                return tTS * UESd / VBB;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131 Anlage 2
        // X P,Faell = C P,ZB - C P,An - XP,BM - XP,BioP
        public static double DWAA131_XP_Faell(double CPZB, double CPAN, double XPBM, double XPBioP)
        {
            // Phosphorus not accounted for by effluent, biomass and biological removal counts as
            // precipitated. A shortfall returns 0. Example: 10 - 1 - 4 - 3 = 2.
            if (CPZB - CPAN - XPBM - XPBioP >= 0)
            {
                return CPZB - CPAN - XPBM - XPBioP;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131 Anlage 2
        // XP,bioP = C P,ZB - (X P,Faell,Fe + XP,Faell,Al) - CP,An - X P,BM
        public static double DWAA131_XPbioP(double CPZB, double XPFaell1, double XPFaell2, double CPAN, double XPBM)
        {
            // This five-argument overload subtracts both precipitated parts, effluent and biomass
            // from the inflow phosphorus and floors the result at 0. The two-argument overload of
            // the same name is a plain product.
            if (CPZB - (XPFaell1 + XPFaell2) - CPAN - XPBM >= 0)
            {
                return CPZB - (XPFaell1 + XPFaell2) - CPAN - XPBM;
            }
            else
            {
                return 0;
            }
        }

        // DWA-A_131 Anlage 2
        // X P,BioP = 0,01 x C CSB,ZB
        public static double DWAA131_XPbioP(double factor, double CSBZB)
        {
            // This overload takes the factor from the caller and applies no clamp. Example: factor
            // 0.01, CSBZB 600 gives 6.
            return factor * CSBZB;
        }

        // DWA-A_131 Anlage 2
        // X P,BM,CSB = 0,012 x C CSB,ZB
        public static double DWAA131_XP_BM(double factor, double CSBZB)
        {
            // Example: factor 0.012, CSBZB 600 gives 7.2. There is no clamp.
            return factor * CSBZB;
        }

        // DWA-A_131 Anlage 2
        // UESd,P = Q d,konz x (3 x XPbioP + Faktor1 x X P,Fällung,Fe + Faktor2 x X P,Fällung,Al) / 1000
        public static double DWAA131_UESd_P(double QdKonz, double XPbioP, double XPFaellFe, double XPFaellAl, double FaktorFe = 6.8, double FaktorAl = 5.3)
        {
            // DWAM229_tTSi overrides the default factors with its own Xp_FaellFe_Faktor and
            // Xp_FaellAl_Faktor. Dividing by 1000, as DWAA131_UESd_C does, puts both sludge parts
            // in the same unit so DWAA131_UESd can add them. Example: Qd 10000, XPbioP 3, Fe 2, Al
            // 0 gives 10000 x (9 + 13.6) / 1000 = 226.
            return QdKonz * (3 * XPbioP + FaktorFe * XPFaellFe + FaktorAl * XPFaellAl) / 1000;
        }

        // DWAA131 Gl 5.5.1
        // OVd,C = Q d,konz x OVC / 1000
        public static double DWAA131_OVd_C(double QdKonz, double ovc)
        {
            // Example: QdKonz 10000, ovc 335.6 gives 3356.
            return QdKonz * ovc / 1000;
        }

        // DWAA131 Gl 5.5.1
        // OVd,N = Q d,konz x 4,3 x (S NO3,d,ist - S NO3,ZB + S NO3,AN) /1000
        public static double DWAA131_OVd_N(double QdKonz, double SNO3D, double SNO3ZB, double SNO3AN)
        {
            // A negative nitrate balance is floored at 0. Example: Qd 10000, SNO3D 83, SNO3ZB 0,
            // SNO3AN 8 gives 10000 x 4.3 x 91 / 1000 = 3913.
            if (QdKonz * 4.3 * (SNO3D - SNO3ZB + SNO3AN) / 1000 >= 0)
            {
                return QdKonz * 4.3 * (SNO3D - SNO3ZB + SNO3AN) / 1000;
            }
            else
            {
                return 0;
            }
        }

        // DWAA131 Gl 5.5.1
        // OVd,D = Q d,konz x 2,86 x S NO3,d,ist / 1000
        public static double DWAA131_OVd_D(double QdKonz, double SNO3D)
        {
            // This has no clamp, so a negative SNO3D gives a negative credit. Example: 10000 x
            // 2.86 x 83 / 1000 = 2373.8.
            return QdKonz * 2.86 * SNO3D / 1000;
        }

        // DWAA131
        // OVh = (fC x (OVd,C - OVd,D) + fN x OVd,N) / 24
        public static double DWAA131_OVh(double OVdC, double OVdD, double OVdN, double fC, double fN)
        {
            // OVh [kg/h]
            if ((fC * (OVdC - OVdD) + fN * OVdN) / 24 >= 0)
            {
                // The denitrification credit OVdD is taken only from the carbon demand before the
                // peak factors apply. The daily figure is then spread over 24 hours. Example: fC
                // 1.2, fN 2.0 with the values above give (1.2 x 982.2 + 2.0 x 3913) / 24 ≈ 375.2.
                return (fC * (OVdC - OVdD) + fN * OVdN) / 24;
            }
            else
            {
                return 0;
            }
        }

        // Differenzierte Berechnung
        public static Dictionary<string, double> DWAM229_tTSi(double Qtd, double VBB, double CCSBZB, double XTSZB, double TSBB, double fA, double Y, double b, double fB, double CCSBDos, double YCSBDos, double tTSmin, double PF, double T, double Xp_BioP, double Xp_FaellFe, double Xp_FaellAl, bool PhosphorElem, double XorgNBM_Faktor = 0.07, double Xp_FaellFe_Faktor = 6.8, double Xp_FaellAl_Faktor = 5.3)
        {
            // Every output key is pre-filled with 0, so callers get the full key set even when the
            // search is skipped or an exception is caught.
            Dictionary<string, double> m_Dictionary = new Dictionary<string, double>();

            try
            {
                // Output
                m_Dictionary.Add("IterationFailed", 0);   // 1 = Yes, 0 = No
                m_Dictionary.Add("tTSa", 0);
                m_Dictionary.Add("FT", 0);
                m_Dictionary.Add("XCSBZB", 0);
                m_Dictionary.Add("SCSBZB", 0);
                m_Dictionary.Add("SCSBinertZB", 0);
                m_Dictionary.Add("XCSBinertZB", 0);
                m_Dictionary.Add("CCSBabbZB", 0);
                m_Dictionary.Add("UesdP", 0);
                m_Dictionary.Add("XanarogTSZB", 0);
                m_Dictionary.Add("XcsbBM", 0);
                m_Dictionary.Add("XCSBinertBM", 0);
                m_Dictionary.Add("UesdC", 0);
                m_Dictionary.Add("Uesd", 0);
                m_Dictionary.Add("VBBi", 0);
                m_Dictionary.Add("XorgNBM", 0);
                m_Dictionary.Add("XorgNinert", 0);
                m_Dictionary.Add("tTSi", 0);

                // Berechnung tTSa
                // tTSa = PF * 3,4 x 1,103^(15°C-T)
                double dTTSA_Iteration = DWAA131_tTS_a(PF, T);
                // tTSa and FT depend only on PF and T, so they are computed once. FT then scales
                // the decay term on every pass of the loop.
                m_Dictionary["tTSa"] = dTTSA_Iteration;

                // FT = 1.072^(T - 15)
                double dFT = O2Bedarf_FT(T);
                m_Dictionary["FT"] = dFT;

                // CSBSinert,ZB = 0.05 x CSB,ZB
                double dCSBSinert_ZB = DWAA131_SCSB_inert_ZB(CCSBZB);
                m_Dictionary["SCSBinertZB"] = dCSBSinert_ZB;

                // CSBX,ZB = TSX,ZB x (1 - f,b) x 1,6
                double dCSBX_ZB = DWAA131_XCSB_ZB(XTSZB, fB);
                m_Dictionary["XCSBZB"] = dCSBX_ZB;

                // CSBS,ZB = CSB,ZB - CSBX,ZB
                double dCSBS_ZB = DWAA131_SCSB_ZB(CCSBZB, dCSBX_ZB);
                m_Dictionary["SCSBZB"] = dCSBS_ZB;

                // CSBXinert,ZB = fa x ( CSB,ZB - CSBS,ZB )
                double dCSBXinert_ZB = DWAA131_XCSB_inert_ZB(fA, CCSBZB, dCSBS_ZB);
                m_Dictionary["XCSBinertZB"] = dCSBXinert_ZB;

                // CSBab,ZB = CSB,ZB - CSBSinert,ZB - CSBXinert,ZB
                double dCSBab_ZB = DWAA131_CCSB_abb_ZB(CCSBZB, dCSBSinert_ZB, dCSBXinert_ZB);
                m_Dictionary["CCSBabbZB"] = dCSBab_ZB;

                // gesamtgefällter Phosphor
                double dXphosp = 0.0;
                // Phosphorus sludge is added only when PhosphorElem is set. Otherwise dXphosp
                // stays 0 and UesdP keeps its pre-filled 0.
                if (PhosphorElem)
                {
                    dXphosp = DWAA131_UESd_P(Qtd, Xp_BioP, Xp_FaellFe, Xp_FaellAl, Xp_FaellFe_Faktor, Xp_FaellAl_Faktor);
                    m_Dictionary["UesdP"] = dXphosp;
                }
                // X_anorg_TS,ZB = fb x TSX,ZB
                double dXTS_ZB = DWAA131_Xanorg_TS_ZB(fB, XTSZB);
                m_Dictionary["XanarogTSZB"] = dXTS_ZB;

                // Start tTS-Ausgangswert
                double dtTS = tTSmin;
                double dXCSBBM = 0.0;
                double dXCSBinertBM = 0.0;

                double dVBB_aktuell = 0.0;
                double dUesd_C = 0.0;
                double dUes_d = 0.0;
                // iCount is a float. Counts up to 400001 are exact in float, so the cap below acts
                // as a whole-number limit.
                float iCount = 0;
                // A tTSmin of 0 skips the search. XcsbBM, Uesd, VBBi, tTSi and the nitrogen terms
                // derived from them then stay at 0.
                if (dtTS != 0)
                {
                    // Each pass recomputes biomass, inert biomass and daily sludge for the current
                    // tTS, then the volume tTS x UESd / TSBB. The loop ends once |VBB - VBBi| /
                    // VBB is at most 0.0001. With steps of 0.0001 and at most 400001 passes, tTS
                    // can move only about 40 from tTSmin before the search is abandoned.
                    do
                    {
                        if (dVBB_aktuell != 0.0)
                        {
                            // The first pass keeps tTSmin because dVBB_aktuell starts at 0.
                            // Afterwards tTS rises by 0.0001 while the computed volume is below
                            // VBB and falls otherwise, which relies on the volume growing with
                            // tTS. Example: VBB 1000 with VBBi 980 raises tTS, and with VBBi 1020
                            // lowers it.
                            dtTS = (dVBB_aktuell < VBB) ? (dtTS + 0.0001) : dtTS - 0.0001;
                        }

                        // On abandonment the values from the last completed pass are still written
                        // out. IterationFailed is set to 1 so callers can tell them from a
                        // converged result.
                        if (iCount > 400000)
                        {
                            // Abbruch! Not Converging
                            m_Dictionary["IterationFailed"] = 1; // 1 = Yes, 0 = No
                            break;
                        }

                        // XCSB,BM = (CCSB,ab,ZB x Y + CCSB,Dos x YCSB)*(1/(1+b*tTS*FT))
                        dXCSBBM = DWAA131_XCSB_BM(dCSBab_ZB, Y, CCSBDos, YCSBDos, b, dtTS, dFT);

                        // XCSBinert,BM = 0,2 x XCSB,BM x b x tTS x FT
                        dXCSBinertBM = DWAA131_XCSB_inert_BM(dXCSBBM, b, dtTS, dFT);

                        // UESd,C = Qd,konz x (XCSBinert,ZB/1,33 + XCSB,BM/1,3064 + XCSBinert,BM/1,3064 + fb x TSX,ZB
                        dUesd_C = DWAA131_UESd_C(Qtd, dCSBXinert_ZB, dXCSBBM, dXCSBinertBM, fB, XTSZB);

                        // UESd = UESd,C und UESd,P
                        dUes_d = DWAA131_UESd(dUesd_C, dXphosp);

                        // VBB,aktuell = tTS,neu x UESd / TSBB
                        dVBB_aktuell = dtTS * dUes_d / TSBB;

                        ++iCount;
                    }
                    while (System.Math.Abs(VBB - dVBB_aktuell) / VBB > 0.0001);
                }

                // These hold the last pass's values whether the loop converged, hit the cap or was
                // skipped.
                m_Dictionary["XcsbBM"] = dXCSBBM;
                m_Dictionary["XCSBinertBM"] = dXCSBinertBM;
                m_Dictionary["UesdC"] = dUesd_C;
                m_Dictionary["Uesd"] = dUes_d;
                m_Dictionary["VBBi"] = dVBB_aktuell;
                m_Dictionary["tTSi"] = dtTS;

                // XorgN,BM = 0.07 x XCSB,BM
                double dXorgN_BM_1 = DWAA131_XorgN_BM(dXCSBBM, XorgNBM_Faktor);
                // The nitrogen terms use the final biomass values, so they follow the tTS found by
                // the search.
                m_Dictionary["XorgNBM"] = dXorgN_BM_1;

                //XorgN,inert = 0.03 x (XCSBinert_ZB + XCSBinert_BM)
                double dXorgN_inert_1 = DWAA131_XorgN_inert(dXCSBinertBM, dCSBXinert_ZB);
                m_Dictionary["XorgNinert"] = dXorgN_inert_1;
            }
            catch
            {
                // On any exception the partial results are discarded and every key is reset to 0,
                // IterationFailed included. A caught error therefore returns the same key set as a
                // normal run.
                m_Dictionary.Clear();

                // Output
                m_Dictionary.Add("IterationFailed", 0); // 1 = Yes, 0 = No
                m_Dictionary.Add("tTSa", 0);
                m_Dictionary.Add("FT", 0);
                m_Dictionary.Add("XCSBZB", 0);
                m_Dictionary.Add("SCSBZB", 0);
                m_Dictionary.Add("SCSBinertZB", 0);
                m_Dictionary.Add("XCSBinertZB", 0);
                m_Dictionary.Add("CCSBabbZB", 0);
                m_Dictionary.Add("UesdP", 0);
                m_Dictionary.Add("XanarogTSZB", 0);
                m_Dictionary.Add("XcsbBM", 0);
                m_Dictionary.Add("XCSBinertBM", 0);
                m_Dictionary.Add("UesdC", 0);
                m_Dictionary.Add("Uesd", 0);
                m_Dictionary.Add("VBBi", 0);
                m_Dictionary.Add("XorgNBM", 0);
                m_Dictionary.Add("XorgNinert", 0);
                m_Dictionary.Add("tTSi", 0);
            }

            return m_Dictionary;
        }

        // DWA-M 229 Formel 21
        public static Dictionary<string, double> DWAM229_VdVbbi(double tTS, double tTSa, double SNO3D, double CCSBabbZB, double fCSB, double Y, double CCSBDos, double YCSBDos, double XcsbBM, double XCSBinertBM, double Kombiniert_vorg, int reinigungsverfahren)
        {
            // All output keys are pre-filled with 0. Unlike DWAM229_tTSi, the catch block here
            // reports IterationFailed as 1.
            Dictionary<string, double> m_Dictionary = new Dictionary<string, double>();

            try
            {
                // Output
                m_Dictionary.Add("IterationFailed", 0);    // 1 = Yes, 0 = No
                m_Dictionary.Add("VdVbbi", 0);
                m_Dictionary.Add("VdVbbMax", 0);
                m_Dictionary.Add("OVC", 0);
                m_Dictionary.Add("OVCla", 0);
                m_Dictionary.Add("OVCla_int", 0);
                m_Dictionary.Add("OVCla_vorg", 0);
                m_Dictionary.Add("OVCD", 0);
                m_Dictionary.Add("OVCD_int", 0);
                m_Dictionary.Add("OVCD_vorg", 0);
                m_Dictionary.Add("X", 0);
                m_Dictionary.Add("SNO3Dist", 0);

                // tTSa wird übergeben,
                // da bereits vorher berechnet (s. DWAM229_tTSi())

                double dVD_VBB = DWAA131_VD_VBB(tTSa, tTS);
                // When tTSa exceeds tTS the share would be negative, so it is floored at 0. The
                // starting share is stored as VdVbbMax before the loop changes it. Example: tTSa
                // 6.6, tTS 12 start the search at 0.45.
                if (dVD_VBB < 0)
                {
                    dVD_VBB = 0;
                }
                m_Dictionary["VdVbbMax"] = dVD_VBB;

                double dXi = 0;
                double dOVC = 0, dOVCD = 0;
                double dOVCla = 0;
                double dlaVorg = 0, dlaInt = 0;
                double dOVC_D_Vorg = 0, dOVC_D_Int = 0;
                double dSNO3_D_ist = 0;
                float iCount = 0;
                // A zero tTS makes the starting share 0 and skips the search, so VdVbbi, X, OVCD
                // and SNO3Dist all come back as 0.
                if (tTS != 0)
                {
                    // The loop exits normally only when X lies within 0.999 to 1.001 and the
                    // share, rounded to three places, is no larger than 0.5. It ends early when
                    // the share drops below 0.2 or after 100001 passes.
                    do
                    {
                        // The first pass keeps the starting share because dXi is still 0. X below
                        // 1 means the capacity falls short: the share grows by 0.0001 while it
                        // rounds (four places) below 0.6, and shrinks at 0.6 or more. X of 1 or
                        // more always shrinks the share.
                        if (dXi != 0)
                        {
                            if (dXi < 1)      // VdVbb <
                            {
                                // Example: share 0.45 with X 0.9 becomes 0.4501, and share 0.6
                                // with X 0.9 becomes 0.5999.
                                dVD_VBB = (Math.Round(dVD_VBB, 4) < 0.6) ? dVD_VBB + 0.0001 : dVD_VBB - 0.0001;
                            }
                            else                    // VdVbb >
                            {
                                dVD_VBB = dVD_VBB - 0.0001;
                            }
                        }

                        // The cap is checked before recomputing, so on abandonment the outputs
                        // come from the last completed pass.
                        if (iCount > 100000)
                        {
                            // Abbruch! Not Converging
                            m_Dictionary["IterationFailed"] = 1; // 1 = Yes, 0 = No
                            break;
                        }

                        // OVC does not depend on the share, so it is the same on every pass.
                        dOVC = DWAA131_OVC(CCSBabbZB, CCSBDos, XcsbBM, XCSBinertBM);

                        // Fallunterscheidung alpha = 1 oder plus oder minus
                        switch (reinigungsverfahren)
                        {
                            // Code 2 uses only the upstream formula, code 3 only the intermittent
                            // one, code 4 takes 75 % of OVC scaled linearly by the share, and code
                            // 5 adds both parts. Any other code leaves OVCla and OVCD at their
                            // previous values, 0 on the first pass, so X stays 0.
                            case 2:  // alpha = minus
                                dOVCla = DWAA131_OVC_la_vorg(fCSB, CCSBabbZB, Y, CCSBDos, YCSBDos);
                                dOVCD = DWAA131_OVC_D_vorg(dOVCla, dOVC, dVD_VBB);

                                dlaVorg = dOVCla;
                                dlaInt = 0;
                                dOVC_D_Vorg = dOVCD;
                                dOVC_D_Int = 0;
                                break;

                            case 3:  // alpha = plus
                                dOVCla = DWAA131_OVC_la_int(CCSBDos, YCSBDos);
                                dOVCD = DWAA131_OVC_D_int(dOVCla, dOVC, dVD_VBB);

                                dlaVorg = 0;
                                dlaInt = dOVCla;
                                dOVC_D_Vorg = 0;
                                dOVC_D_Int = dOVCD;
                                break;

                            case 4:  // alpha = 1
                                dOVCla = 0;
                                dOVCD = 0.75 * dOVC * dVD_VBB;

                                dlaVorg = 0;
                                dlaInt = 0;
                                dOVC_D_Vorg = 0;
                                dOVC_D_Int = 0;
                                break;

                            case 5:  // alpha = plus und minus, Verfahrenswert 5
                                dlaInt = DWAA131_OVC_la_int(CCSBDos, YCSBDos);                       // intermittierend
                                dlaVorg = DWAA131_OVC_la_vorg(fCSB, CCSBabbZB, Y, CCSBDos, YCSBDos);  // vorgeschaltet

                                dOVCla = dlaInt + dlaVorg;
                                // Code 5 splits the share. The upstream part is evaluated at the
                                // fixed Kombiniert_vorg and the intermittent part at the
                                // remainder, so only the intermittent part moves as the loop
                                // steps. Example: share 0.45 with Kombiniert_vorg 0.2 gives 0.2
                                // upstream and 0.25 intermittent.
                                dOVCD = DWAA131_OVC_D_vorg(dlaVorg, dOVC, Kombiniert_vorg) + DWAA131_OVC_D_int(dlaInt, dOVC, dVD_VBB - Kombiniert_vorg);
                                break;
                        }

                        // A zero SNO3D or OVCD makes X 0. The step branch is skipped while X is 0,
                        // so the share never moves, and the loop runs to the 100001-pass cap
                        // unless the starting share is already below 0.2.
                        dXi = DWAA131_X(dOVCD, SNO3D);

                        // This check comes after X is computed. A share under 0.2 is pinned to
                        // 0.2, SNO3Dist is forced to 0 and IterationFailed is set. Because the
                        // pinned share equals 0.2, the later test for a share above 0.2 also
                        // leaves SNO3Dist at 0.
                        if (dVD_VBB < 0.2)
                        {
                            dVD_VBB = 0.2;
                            dSNO3_D_ist = 0.0;
                            m_Dictionary["IterationFailed"] = 1; // 1 = ja, 0 = nein
                            break;  // Abbruch
                        }

                        ++iCount;
                    }
                    while (dXi > 1.001 || dXi < 0.999 || System.Math.Round(dVD_VBB, 3) > 0.5);
                }

                if (dOVCD < 0)
                {
                    dOVCD = 0;
                }

                if (dVD_VBB > 0.2)  // Sonderfall VdVbb < 0.2 ausgenommen
                {
                    // When X rounds to within 0.99 to 1.01, dividing OVCD / 2.86 by X gives back
                    // SNO3D exactly, since X was formed from those same numbers. Otherwise
                    // SNO3Dist is OVCD / 2.86. Example: OVCD 237.2 and X 0.999 give 83.
                    if (System.Math.Round(dXi, 2) <= 1.01 && System.Math.Round(dXi, 2) >= 0.99)
                    {
                        dSNO3_D_ist = (dXi != 0) ? dOVCD / 2.86 / dXi : 0.0;
                    }
                    else
                    {
                        dSNO3_D_ist = dOVCD / 2.86;
                    }
                }

                m_Dictionary["X"] = dXi;
                m_Dictionary["OVC"] = dOVC;
                m_Dictionary["OVCla"] = dOVCla;
                m_Dictionary["OVCla_int"] = dlaInt;
                m_Dictionary["OVCla_vorg"] = dlaVorg;
                m_Dictionary["OVCD"] = dOVCD;
                m_Dictionary["OVCD_int"] = dOVC_D_Int;
                m_Dictionary["OVCD_vorg"] = dOVC_D_Vorg;
                m_Dictionary["SNO3Dist"] = dSNO3_D_ist;
                m_Dictionary["VdVbbi"] = dVD_VBB;
            }
            catch
            {
                // A caught exception reports IterationFailed 1, with every other key 0.
                m_Dictionary.Clear();

                //' Output
                m_Dictionary.Add("IterationFailed", 1);    // 1 = Yes, 0 = No
                m_Dictionary.Add("VdVbbi", 0);
                m_Dictionary.Add("VdVbbMax", 0);
                m_Dictionary.Add("OVC", 0);
                m_Dictionary.Add("OVCla", 0);
                m_Dictionary.Add("OVCla_int", 0);
                m_Dictionary.Add("OVCla_vorg", 0);
                m_Dictionary.Add("OVCD", 0);
                m_Dictionary.Add("OVCD_int", 0);
                m_Dictionary.Add("OVCD_vorg", 0);
                m_Dictionary.Add("X", 0);
                m_Dictionary.Add("SNO3Dist", 0);
            }

            return m_Dictionary;
        }

        // DWA-M 229 Formel 22
        public static Dictionary<string, double> DWAM229_SNO3Dist(double VdVbb, double CCSBabbZB, double fCSB, double Y, double CCSBDos, double YCSBDos, double XcsbBM, double XCSBinertBM, double Kombiniert_vorg, int reinigungsverfahren)
        {
            // This is the single-pass form of DWAM229_VdVbbi for a given share VdVbb. The same
            // process-code switch produces OVCD, SNO3Dist is OVCD / 2.86 directly, and X is
            // reported as a fixed 1. A process code outside 2 to 5 leaves the OVCla and OVCD terms
            // and SNO3Dist at 0.
            Dictionary<string, double> m_Dictionary = new Dictionary<string, double>();

            try
            {
                // Output
                m_Dictionary.Add("OVC", 0);
                m_Dictionary.Add("OVCla", 0);
                m_Dictionary.Add("OVCla_int", 0);
                m_Dictionary.Add("OVCla_vorg", 0);
                m_Dictionary.Add("OVCD", 0);
                m_Dictionary.Add("OVCD_int", 0);
                m_Dictionary.Add("OVCD_vorg", 0);
                m_Dictionary.Add("X", 0);
                m_Dictionary.Add("SNO3Dist", 0);

                double dXi = 1;
                double dOVC = 0.0, dOVCD = 0.0;
                double dOVCla = 0.0;
                double dOVCla_vorg = 0.0, dOVCla_int = 0.0;
                double dOVCD_vorg = 0.0, dOVCD_int = 0.0;
                double dSNO3D = 0.0;

                dOVC = DWAA131_OVC(CCSBabbZB, CCSBDos, XcsbBM, XCSBinertBM);  // CLOOP-HOOP 2-18

                //Fallunterscheidung (alpha = 1 oder plus oder minus)
                switch (reinigungsverfahren)
                {
                    case 2:  // alpha = minus
                        dOVCla = DWAA131_OVC_la_vorg(fCSB, CCSBabbZB, Y, CCSBDos, YCSBDos);   // CLOOP-HOOP 2-39
                        dOVCD = DWAA131_OVC_D_vorg(dOVCla, dOVC, VdVbb);   // CLOOP-HOOP 2-155

                        dOVCla_vorg = dOVCla;
                        dOVCla_int = 0;
                        dOVCD_vorg = dOVCD;
                        dOVCD_int = 0;
                        break;
                    case 3:  // alpha = plus
                        dOVCla = DWAA131_OVC_la_int(CCSBDos, YCSBDos);                         // CLOOP-HOOP 2-73
                        dOVCD = DWAA131_OVC_D_int(dOVCla, dOVC, VdVbb); // CLOOP-HOOP 2-164

                        dOVCla_vorg = 0;
                        dOVCla_int = dOVCla;
                        dOVCD_vorg = 0;
                        dOVCD_int = dOVCD;
                        break;
                    case 4:  // alpha = 1
                        dOVCla = 0;
                        dOVCD = 0.75 * dOVC * VdVbb;
                        dOVCla_vorg = 0;
                        dOVCla_int = 0;
                        dOVCD_vorg = 0;
                        dOVCD_int = 0;
                        break;
                    case 5:  // alpha = plus und minus, Verfahrenswert 5
                        dOVCla_int = DWAA131_OVC_la_int(CCSBDos, YCSBDos);
                        dOVCla_vorg = DWAA131_OVC_la_vorg(fCSB, CCSBabbZB, Y, CCSBDos, YCSBDos);
                        dOVCla = dOVCla_int + dOVCla_vorg;
                        // As in DWAM229_VdVbbi, the upstream part is evaluated at Kombiniert_vorg
                        // and the intermittent part at the rest of the share. This branch also
                        // reports both parts separately as OVCD_vorg and OVCD_int.
                        dOVCD_vorg = DWAA131_OVC_D_vorg(dOVCla_vorg, dOVC, Kombiniert_vorg);
                        dOVCD_int = DWAA131_OVC_D_int(dOVCla_int, dOVC, VdVbb - Kombiniert_vorg);
                        dOVCD = dOVCD_vorg + dOVCD_int;
                        break;
                }

                if (dOVCD < 0)
                {
                    dOVCD = 0;
                }

                // Example: OVCD 237.2 gives SNO3Dist ≈ 82.9.
                dSNO3D = dOVCD / (2.86);

                //Ausgabevariablen
                m_Dictionary["X"] = dXi;

                m_Dictionary["OVC"] = dOVC;
                m_Dictionary["OVCla"] = dOVCla;
                m_Dictionary["OVCla_int"] = dOVCla_int;
                m_Dictionary["OVCla_vorg"] = dOVCla_vorg;
                m_Dictionary["OVCD"] = dOVCD;
                m_Dictionary["OVCD_int"] = dOVCD_int;
                m_Dictionary["OVCD_vorg"] = dOVCD_vorg;
                m_Dictionary["SNO3Dist"] = dSNO3D;
            }
            catch
            {
                m_Dictionary.Clear();

                //' Ouput
                m_Dictionary.Add("OVC", 0);
                m_Dictionary.Add("OVCla", 0);
                m_Dictionary.Add("OVCla_int", 0);
                m_Dictionary.Add("OVCla_vorg", 0);
                m_Dictionary.Add("OVCD", 0);
                m_Dictionary.Add("OVCD_int", 0);
                m_Dictionary.Add("OVCD_vorg", 0);
                m_Dictionary.Add("X", 0);
                m_Dictionary.Add("SNO3Dist", 0);
            }

            return m_Dictionary;
        }

        // DWA-M 229 Formel 23
        public static Dictionary<string, double> DWAM229_OV(double Qtd, double FT, double OVC, double SNO3Dist, double SNO3ZB, double SNO3AN, double fC, double fN, double tTS)
        {
            // Turns concentration terms into daily loads and an hourly demand. OVdC, OVdN and OVdD
            // feed DWAA131_OVh, while OVhmin is derived from OVdC alone.
            Dictionary<string, double> m_Dictionary = new Dictionary<string, double>();

            try
            {
                // Output
                m_Dictionary.Add("OVdC", 0);
                m_Dictionary.Add("OVdN", 0);
                m_Dictionary.Add("OVdD", 0);
                m_Dictionary.Add("OVh", 0);
                m_Dictionary.Add("OVhmin", 0);

                double dOVd_C = DWAA131_OVd_C(Qtd, OVC);
                m_Dictionary["OVdC"] = dOVd_C;

                double dOVd_N = DWAA131_OVd_N(Qtd, SNO3Dist, SNO3ZB, SNO3AN);
                m_Dictionary["OVdN"] = dOVd_N;

                double dOVd_D = DWAA131_OVd_D(Qtd, SNO3Dist);
                m_Dictionary["OVdD"] = dOVd_D;

                double dOVh = DWAA131_OVh(dOVd_C, dOVd_D, dOVd_N, fC, fN);
                m_Dictionary["OVh"] = dOVh;

                //Berechnung nach Form. 73 DWA-A 131
                double dOV_min = dOVd_C / (3.92 / (tTS * FT) + 1.66) / 24;
                // OVhmin divides OVdC by (3.92 / (tTS x FT) + 1.66) and by 24. Example: tTS x FT
                // of 10 gives 2.052, so OVdC 3356 yields ≈ 68.1. A zero tTS x FT makes the inner
                // term infinite in double arithmetic, so OVhmin becomes 0 instead of throwing.
                m_Dictionary["OVhmin"] = dOV_min;
            }
            catch
            {
                m_Dictionary.Clear();

                // Output
                m_Dictionary.Add("OVdC", 0);
                m_Dictionary.Add("OVdN", 0);
                m_Dictionary.Add("OVdD", 0);
                m_Dictionary.Add("OVh", 0);
                m_Dictionary.Add("OVhmin", 0);
            }

            return m_Dictionary;
        }

        // DWA-M 229 Formel 24
        public static double DWAM229_tL(double SNO3D, double VdVbb, int reinigungsverfahren, double kombiniert_vorg)
        {
            // Returns daily aeration hours for the process code. For codes 3 and 5 it equals 24 /
            // fint from DWAM229_SOTR, and for codes 2 and 4 it is the full 24 hours.
            try
            {
                double dTB = 0;
                // A negative SNO3D returns 0 hours, and so does any process code outside 2 to 5.
                if (SNO3D < 0)
                {
                    return dTB;
                }

                switch (reinigungsverfahren)
                {
                    case 2: //minus
                    case 4: //VerfWert 4
                        dTB = 24;
                        break;
                    case 3: //plus
                        // Example: VdVbb 0.4 gives 0.6 x 24 = 14.4 h.
                        dTB = (1 - VdVbb) * 24;
                        break;
                    case 5: //Verfahrenswert 5
                        // Only the intermittent share VdVbb - kombiniert_vorg takes aeration time
                        // away. Example: VdVbb 0.45, kombiniert_vorg 0.2 gives 0.75 x 24 = 18 h.
                        dTB = (1 - (VdVbb - kombiniert_vorg)) * 24;
                        break;
                }

                return dTB;
            }
            catch
            {
                return 0;
            }
        }

        // DWA-M 229 Formel 25
        public static Dictionary<string, double> DWAM229_SOTR(double VdVbb, double OVh, double hNN, double fD, double a1, double SsFaktor_st, double SsFaktor_a, double fStStFaktor, double fSaFaktor, double T, double CX, double hD, int reinigungsverfahren, double kombiniert_vorg)
        {
            // Corrects the hourly demand OVh for the saturation concentration at T against 20 °C,
            // for site pressure, residual oxygen CX and the intermittent factor fint. The
            // intermediate values are returned alongside SOTR.
            Dictionary<string, double> m_Dictionary = new Dictionary<string, double>();

            try
            {
                // Output
                m_Dictionary.Add("fint", 0);
                m_Dictionary.Add("Patm", 0);
                m_Dictionary.Add("cs20", 0);
                m_Dictionary.Add("csT", 0);
                m_Dictionary.Add("SOTR", 0);

                // Evaluates the same expression as cs(20): 20 + 45.93 = 65.93, giving about 9.09.
                double dcs20 = 2234.34 / Math.Pow(65.93, 1.31403);
                m_Dictionary["cs20"] = dcs20;

                // Evaluates the same expression as cs(T).
                double dcsT = 2234.34 / Math.Pow(T + 45.93, 1.31403);
                m_Dictionary["csT"] = dcsT;

                // Scales Norm_Druck by height above sea level. Example: hNN 0 returns Norm_Druck
                // exactly.
                double dPatm = Norm_Druck * Math.Pow((288 - 0.0065 * hNN) / 288, 5.255);
                m_Dictionary["Patm"] = dPatm;

                // 02.12.2015 In alter Berechnung fint auf 1 zurück gesetzt
                double dfint = 1;
                switch (reinigungsverfahren)
                {
                    case 2: //minus
                    case 4: //VerfWert 4
                        dfint = 1;
                        break;
                    case 3: //plus
                        // Aeration runs only 1 - VdVbb of the day, so the rate is raised by the
                        // reciprocal. Example: VdVbb 0.4 gives fint ≈ 1.667. A share of exactly 1
                        // keeps fint at 1 instead of dividing by 0.
                        dfint = (VdVbb != 1) ? 1 / (1 - VdVbb) : 1;
                        break;
                    case 5://Verfahrenswert 5
                        // Example: VdVbb 0.45, kombiniert_vorg 0.2 gives 1 / 0.75 ≈ 1.333.
                        dfint = 1 / (1 - (VdVbb - kombiniert_vorg));
                        break;
                }

                // Raising fint to 1 keeps the intermittent correction from ever lowering SOTR, for
                // example when kombiniert_vorg exceeds VdVbb.
                if (dfint < 1)
                {
                    dfint = 1;
                }
                m_Dictionary["fint"] = dfint;

                double dSOTR = 0;
                // A zero OVh skips the formula and reports SOTR 0. Dividing dPatm by 1013.0 gives
                // a pressure ratio. The denominator shrinks as CX approaches fD x SsFaktor_a x csT
                // x dPatm / 1013, which raises SOTR sharply.
                if (OVh != 0 && dfint != 0)
                {
                    dSOTR = fD * SsFaktor_st * dcs20 * fStStFaktor / (a1 * fSaFaktor * (fD * SsFaktor_a * dcsT * (dPatm / 1013.0) - CX) * Math.Pow(1.024, (T - 20))) * OVh * dfint;
                }
                m_Dictionary["SOTR"] = dSOTR;

                return m_Dictionary;
            }
            catch
            {
                m_Dictionary.Clear();

                // Output
                m_Dictionary.Add("fint", 0);
                m_Dictionary.Add("Patm", 0);
                m_Dictionary.Add("csT", 0);
                m_Dictionary.Add("SOTR", 0);

                return m_Dictionary;
            }
        }

        // DWA-M 229 Formel 26
        public static double DWAM229_QLN(double SOTR, double SSOTR, double hD)
        {
            try
            {
                // A zero SSOTR or hD returns 0 instead of dividing.
                if (SSOTR == 0.0 || hD == 0.0)
                {
                    return 0.0;
                }

                // Example: SOTR 100, SSOTR 20, hD 5 gives 1000 x 100 / 100 = 1000.
                double dQLN = 1000 * SOTR / (SSOTR * hD);

                return (dQLN);
            }
            catch
            {
                return 0;
            }
        }

        // DWA-M 229 Formel 27
        public static Dictionary<string, double> DWAM229_Q1(double j, double DP, double TL1, double QLN, double Patm)
        {
            Dictionary<string, double> m_Dictionary = new Dictionary<string, double>();

            try
            {
                m_Dictionary.Add("P1abs", 0);
                m_Dictionary.Add("Ps", 0);
                m_Dictionary.Add("q1", 0);

                // The absolute pressure at the intake is the site pressure Patm less the loss DP.
                double dP1abs = (Patm - DP);
                m_Dictionary["P1abs"] = dP1abs;

                // Magnus-type saturation vapour pressure of the intake air at TL1 °C. Example: TL1
                // 20 gives 6.112 x e^(352.4 / 263.12) ≈ 6.112 x 3.817 ≈ 23.3.
                double dPs = 6.112 * Math.Exp(17.62 * TL1 / (243.12 + TL1));
                m_Dictionary["Ps"] = dPs;

                // Scales the normal flow by absolute intake temperature over Norm_Temperatur and
                // by Norm_Druck over the reduced pressure P1abs - j x Ps, so j sets how much
                // vapour pressure is taken off. Example: TL1 20, P1abs 1000, j 0.65, Ps 23.3 give
                // 1.0732 x 1013.25 / 984.9 ≈ 1.104 x QLN.
                double dq1 = (Norm_Temperatur + TL1) / Norm_Temperatur * (Norm_Druck / (dP1abs - j * dPs)) * QLN;
                m_Dictionary["q1"] = dq1;

                return m_Dictionary;
            }
            catch
            {
                m_Dictionary.Clear();

                m_Dictionary.Add("P1abs", 0);
                m_Dictionary.Add("Ps", 0);
                m_Dictionary.Add("q1", 0);

                return m_Dictionary;
            }
        }

        // DWA-M 229 Tabelle 21
        public static Dictionary<string, double> DWAM229_Interpolation_fC_fN(double Qtd, double tTSg)
        {
            // Finds fC and fN by piecewise-linear interpolation between table points at sludge
            // ages 4, 6, 8, 10, 15 and 25 and daily flows 2400 and 12000.
            Dictionary<string, double> m_Dictionary = new Dictionary<string, double>();

            try
            {
                double dfC;
                double dfN;
                double df2400 = 2400;
                double df12000 = 12000;

                // This band's line is anchored at 4 and 6, so ages below 4 are extrapolated.
                // Example: tTSg 0 gives fC = 1.25 + (-0.025) x (0 - 6) = 1.40.
                if (tTSg >= 0 && tTSg <= 6)
                {
                    // fC
                    dfC = Interpolation_absteigend(4, 6, 1.3, 1.25, tTSg);

                    // fN
                    if (Qtd <= df2400)
                    {
                        dfN = Interpolation_absteigend(4, 6, 2.4, 2.4, tTSg);
                    }
                    else if (Qtd > df12000)
                    {
                        dfN = Interpolation_absteigend(4, 6, 2, 2.0, tTSg);
                    }
                    else
                    {
                        // Between the flow limits the factor is interpolated over Qtd first, then
                        // over tTSg. With equal end values the second step returns df3 unchanged.
                        // Qtd of exactly 2400 takes the first branch and 12000 this one, and at
                        // those points both branches give 2.4 and 2.0, so the pieces meet.
                        double df3 = Interpolation_absteigend(df2400, df12000, 2.4, 2.0, Qtd);
                        dfN = Interpolation_absteigend(4, 6, df3, df3, tTSg);
                    }
                }
                else if (tTSg > 6 && tTSg <= 8)
                {
                    // fC
                    dfC = Interpolation_absteigend(6, 8, 1.25, 1.2, tTSg);

                    // fN
                    if (Qtd <= df2400)
                    {
                        dfN = Interpolation_absteigend(6, 8, 2.4, 2.4, tTSg);
                    }
                    else if (Qtd > df12000)
                    {
                        dfN = Interpolation_absteigend(6, 8, 2, 2.0, tTSg);
                    }
                    else
                    {
                        double df3 = Interpolation_absteigend(df2400, df12000, 2.4, 2.0, Qtd);
                        dfN = Interpolation_absteigend(6, 8, df3, df3, tTSg);
                    }
                }
                else if (tTSg > 8 && tTSg <= 10)
                {
                    // fC
                    dfC = Interpolation_absteigend(8, 10, 1.2, 1.2, tTSg);

                    // fN
                    if (Qtd <= df2400)
                    {
                        dfN = Interpolation_absteigend(8, 10, 2.4, 2.4, tTSg);
                    }
                    else if (Qtd > df12000)
                    {
                        dfN = Interpolation_absteigend(8, 10, 2, 1.8, tTSg);
                    }
                    else
                    {
                        double df3 = Interpolation_absteigend(df2400, df12000, 2.4, 2.0, Qtd);
                        double df4 = Interpolation_absteigend(df2400, df12000, 2.4, 1.8, Qtd);
                        dfN = Interpolation_absteigend(8, 10, df3, df4, tTSg);
                    }
                }
                else if (tTSg > 10 && tTSg <= 15)
                {
                    // fC
                    dfC = Interpolation_absteigend(10, 15, 1.2, 1.15, tTSg);

                    // fN
                    if (Qtd <= df2400)
                    {
                        dfN = Interpolation_absteigend(10, 15, 2.4, 2.0, tTSg);
                    }
                    else if (Qtd > df12000)
                    {
                        dfN = Interpolation_absteigend(10, 15, 1.8, 1.5, tTSg);
                    }
                    else
                    {
                        // Bilinear case: two flow interpolations give the values at 10 and 15,
                        // then tTSg interpolates between them. Example: Qtd 7200 gives df3 = 2.1
                        // and df4 = 1.75, and tTSg 12.5 then gives 1.925.
                        double df3 = Interpolation_absteigend(df2400, df12000, 2.4, 1.8, Qtd);
                        double df4 = Interpolation_absteigend(df2400, df12000, 2.0, 1.5, Qtd);
                        dfN = Interpolation_absteigend(10, 15, df3, df4, tTSg);
                    }
                }
                else if (tTSg > 15)
                {
                    // fC
                    dfC = Interpolation_absteigend(15, 25, 1.15, 1.1, tTSg);

                    // fN
                    if (Qtd <= df2400)
                    {
                        // This band's lines are anchored at 15 and 25, so ages above 25 are
                        // extrapolated. Example: tTSg 30 gives fC = 1.1 - 0.005 x 5 = 1.075.
                        dfN = Interpolation_absteigend(15, 25, 2.0, 1.5, tTSg);
                    }
                    else if (Qtd > df12000)
                    {
                        dfN = Interpolation_absteigend(15, 25, 1.5, 1.5, tTSg);
                    }
                    else
                    {
                        double df3 = Interpolation_absteigend(df2400, df12000, 2, 1.5, Qtd);
                        double df4 = Interpolation_absteigend(df2400, df12000, 1.5, 1.5, Qtd);
                        dfN = Interpolation_absteigend(15, 25, df3, df4, tTSg);
                    }
                }
                else
                {
                    // A negative or NaN tTSg fails every band test and gets neutral factors of 1.
                    dfC = 1;
                    dfN = 1;
                }

                m_Dictionary.Add("fC", dfC);
                m_Dictionary.Add("fN", dfN);
                return (m_Dictionary);
            }
            catch
            {
                // On an exception both factors are reported as 0.
                m_Dictionary.Clear();

                m_Dictionary.Add("fC", 0);
                m_Dictionary.Add("fN", 0);

                return (m_Dictionary);
            }
        }
    }
}
