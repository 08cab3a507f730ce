using System;

namespace IXVOFEN
{
    public static partial class AeroFunction
    {
        /// <summary>
        /// The division is by the integer 1000, so the result is truncated to whole kg before it
        /// becomes double; e.g. 1500 × 300 / 1000 = 450, but 1499 × 1 gives 1, not 1.499. The int
        /// product can overflow above about 2.1e9.
        /// </summary>
        public static double O2Bedarf_BdBSB5(int iQtd, int iCBSB) // in kg O2/d
        {
            return iQtd * iCBSB / 1000;
        }
        
        public static double O2Bedarf_EW(int iQtd, int iCBSB) // in kg O2/d
        {
            // Dividing by 0.12 gives the population-equivalent figure; this inherits the
            // truncation of O2Bedarf_BdBSB5.
            return O2Bedarf_BdBSB5(iQtd, iCBSB) / 0.12;
        }
        
        public static double O2Bedarf_XorgN_BM(int iCBSB, double dbioN) // in t O2/d
        {
            return iCBSB * dbioN;
        }
        
        public static double O2Bedarf_XP_BM(int iCBSB, double dP_BM) // in t O2/d
        {
            // 0.015 is a cap: the biomass phosphorus share never exceeds it, and the excess goes
            // to O2Bedarf_XP_BioP.
            double dMinP_BM = 0.015;
            
            if (dP_BM <= dMinP_BM)
            {
                dMinP_BM = dP_BM * iCBSB;
            }
            else
            {
                dMinP_BM *= iCBSB;
            }
        
            return dMinP_BM;
        }
        
        public static double O2Bedarf_XP_BioP(int iCBSB, double dP_BM) // in t O2/d
        {
            double dMinP_BM = 0.015;
        
            if (dP_BM <= dMinP_BM)
            {
                dMinP_BM = 0.0;
            }
            else
            {
                dMinP_BM = (dP_BM - dMinP_BM) * iCBSB;
            }
        
            return dMinP_BM;
        }
        
        public static double O2Bedarf_XP_Faell(int iCBSB, double dP_BM, double dCP_ZB, double dCP_AN) // in t O2/d
        {
            return dCP_ZB - dCP_AN - O2Bedarf_XP_BM(iCBSB, dP_BM) - O2Bedarf_XP_BioP(iCBSB, dP_BM);
        }
        
        public static double O2Bedarf_SF(int iQtd, int iCBSB)
        {
            double dSF = 0;
            // BdBSB5
            double dBdBSB5 = O2Bedarf_BdBSB5(iQtd, iCBSB); // in kg O2/d
        
            // Factor is 1.8 below 1200 kg/d and 1.45 above 6000 kg/d, linear in between. The slope
            // is 0.35/4800, so 3600 kg/d gives 1.625.
            if (dBdBSB5 > 6000)
            {
                dSF = 1.45;
            }
            else if (dBdBSB5 < 1200)
            {
                dSF = 1.8;
            }
            else // dBdBSB5 >= 1200 && dBdBSB5 <= 6000
            {
                dSF = 1.8 - 0.00007291666666666669 * (dBdBSB5 - 1200); // y = mx + n - Geradengleichung
            }
        
            return dSF;
        }
        
        public static double O2Bedarf_tTSaerob(int iQtd, int iCBSB, double dT, bool bSF, double dSF)
        {
            double dTTS_Aerob;
        
            // When bSF is false the passed factor is used; when it is true the factor is derived
            // from the load, which is the reverse of what the name suggests.
            if (!bSF)
            {
                dTTS_Aerob = dSF;
            }
            else
            {
                dTTS_Aerob = O2Bedarf_SF(iQtd, iCBSB);
            }

            //  tTSa = SF x 3,4 x 1,103[15°C-T]

            dTTS_Aerob = dTTS_Aerob * 3.4 * Math.Pow(1.103, (15 - dT));

            return dTTS_Aerob; // TTSa in d
        }
        
        public static double O2Bedarf_BTS(int iQtd, int iCBSB, double dTSBB, double dVBB, int n)
        {
            // Any zero factor in the denominator yields infinity or NaN.
            double dBTS = O2Bedarf_BdBSB5(iQtd, iCBSB) / (dTSBB * dVBB * n);

            return dBTS;
        }
        
        public static double O2Bedarf_FT(double dT)
        {
            // Temperature factor of 1.072 per K relative to 15 °C; at 10 °C it is about 0.706.
            double dFT = dT - 15;
            return System.Math.Pow(1.072, dFT);
        }
        
        public static double O2_Bedarf_OVC_BSB(int iQtd, int iCBSB, double dT, double dtTS)
        {
            double dFT = O2Bedarf_FT(dT);
            // OVc-BSB = (0.15 x tTS x FT / (1 + 0.17 x tTS x FT) + 0.56
            return 0.15 * dtTS * dFT / (1 + 0.17 * dtTS * dFT) + 0.56;
        }
        
        public static double O2_Bedarf_OVd_C(int iQtd, int iCBSB, double dT, double dtTS) // in kg O2
        {
            double dOVd_C = O2Bedarf_BdBSB5(iQtd, iCBSB) * O2_Bedarf_OVC_BSB(iQtd, iCBSB, dT, dtTS); // in kg O2

            return dOVd_C;
        }
        
        public static double O2_Bedarf_tTS_a(int iQtd, int iCBSB, double dT)
        {
            double dTSF = O2Bedarf_SF(iQtd, iCBSB);
            // tTSa = TSFaktor x 3.4  x 1.103([15°C-T]
            double dTTS_a = 15 - dT;
            dTTS_a = dTSF * 3.4 * Math.Pow(1.103, dTTS_a);

            return dTTS_a; // TTSa in d
        }
        
        // S. 257 HB Schreiben w.v 27.05.2015
        public static double O2_Bedarf_SNO3_D(double dCTKN_ZB, double dCNO3_ZB, double dCNH4_AN, double dCorgN_AN, double dXorgN_BM, double dSNO3_AN)
        {
            double dSNO3_AN_korr = dSNO3_AN;
            // A negative outflow nitrate value is treated as 0.
            if (dSNO3_AN_korr < 0)
            {
                dSNO3_AN_korr = 0; //' cloop-hoop 2-32
            }
        
            //' TKN-ZB und NO3-N-ZB direkt übernehmen
        
            return dCTKN_ZB + dCNO3_ZB - dXorgN_BM - dCNH4_AN - dSNO3_AN_korr - dCorgN_AN;
        }

        public static double O2_Bedarf_SNO3AN(int iCBSB, double dbioN, double dCTKN_ZB, double dCNO3_ZB, double dCorgN_AN, double dCNH4_AN, double dSNO3_D)
        {
            double dN_BM = O2Bedarf_XorgN_BM(iCBSB, dbioN);
            return dCTKN_ZB + dCNO3_ZB - dN_BM - dCorgN_AN - dCNH4_AN - dSNO3_D;
        }

        public static double O2_Bedarf_OVd_N(int iQtd, double dSNO3_D, double dSNO3_ZB, double dSNO3_AN)
        {
            // 4.3 kg O2 per kg nitrate-N nitrified; concentrations in mg/l times m³/d, divided by
            // 1000, give kg/d.
            double dOVdN = iQtd * 4.3 * (dSNO3_D - dSNO3_ZB + dSNO3_AN) / 1000; //' kg O2
            return dOVdN;
        }

        public static double O2_Bedarf_OVd_D(int iQtd, double dSNO3_D)
        {
            // 2.9 kg O2 per kg nitrate-N credited back for denitrification.
            double dOVdD = iQtd * 2.9 * dSNO3_D / 1000; //' kg O2
            return dOVdD;
        }
        
        // ' S. 290 HB Schreiben w.v 27.05.2015

        // Berechnung des Belüftungsbedarfs im Reaktor

        // Funktion f_OCM - OC maximal
        public static double O2_Bedarf_f_OCM(double dWassertiefe, int iDruckbelueftung_Bauhoehe, double dTemperatur, double dcx)
        {
            // maximale Sauerstoffzufuhr bei Druckbelüftung
            // (Einblastiefe = Wassertiefe - Bauhöhe)
            // f_OCM = fd x cs20 / ((fd x csT - cx) x da2020^(T-20))

            double dfD = fd(true, dWassertiefe, iDruckbelueftung_Bauhoehe);
            double dcs20 = cs(20);
            double dcsT = cs(dTemperatur);
            double da2020 = 1.024;
            double dT_20 = dTemperatur - 20;

            // Same ratio as the compressed-air branch of SOTR, before multiplying by the demand.
            double dfOCM = dfD * dcs20 / ((dfD * dcsT - dcx) * Math.Pow(da2020, dT_20));

            return dfOCM;
        }

        // Funktion f_OCO - Oberflächenbelüftung
        public static double O2_Bedarf_f_OCO(double dWassertiefe, double dTemperatur, double dcx)
        {
            // f_OCO = fd x cs10 / ((fd x csT - cx) x da2020^(T-20))

            // 10°C bei Oberflächenbelüftern
            double dfD = fd(false, dWassertiefe, 0);
            double dcs10 = cs(10.0);
            double dcsT = cs(dTemperatur);
            double dT_20 = dTemperatur - 20.0;
            double da2020 = 1.024;

            double dRet = dfD * dcs10 / ((dfD * dcsT - dcx) * Math.Pow(da2020, dT_20)); //' in kg/h

            return dRet;
        }
    }
}
