/*
 * Supplies the aeration-side helpers: tank geometry; the depth factor fd and saturation
 * concentration cs that feed the SOTR overloads and Convert_OV; air-flow conversion from normal to
 * operating and compressed states via pAtm and the blower back-pressure; pipe sizing against the
 * nominal-diameter series; electrical power; running costs for aeration and mixers; and discount
 * factors for life-cycle cost. The methods hold no state besides the Norm_ constants and the DN
 * array. Einblastiefe feeds Geblaesegegendruck, which in turn feeds QL_Betrieb_komp and deltaT.
 */
using System;

namespace IXVOFEN
{
    public static partial class AeroFunction
    {
        /// <summary>
        /// Reference density, pressure in hPa and 0 °C in kelvin, used by Dichte, pAtm, QL_Betrieb
        /// and DWAM229_Q1.
        /// </summary>
        public const double Norm_Dichte = 1.275;
        public const double Norm_Druck = 1013.25;
        public const double Norm_Temperatur = 273.15;
        public const double Norm_rel_Feuchte = 65.0;

        /// <summary>
        /// Freier_Rohrdurchmesser_DN takes the first entry larger than the computed diameter, so
        /// the series must stay in ascending order.
        /// </summary>
        private static int[] m_iDN = new int[] 
        {
            6, 8, 10, 15, 20, 25, 32, 40, 50, 65, 80, 100, 125, 150, 200, 250, 300, 350, 
            400, 500, 600, 700, 800, 900, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 
            5000, 6000, 7000, 8000, 9000, 10000
        };

        public static int[] DN()
        {
            // Returns the array itself, not a copy, so a caller's changes alter later
            // Freier_Rohrdurchmesser_DN results.
            return m_iDN;
        }

        public static double Belegungsdichte(int iAnzahl, double dGasungsflaeche, double dA)
        {
            // Example: 200 elements of 0.05 over an area of 50 gives 0.2.
            return iAnzahl * dGasungsflaeche / dA; 
        }

        public static double LaengeUmlaufbecken(double dLaenge, double dBreite)
        {
            return dLaenge + dBreite; 
        }

        public static double BeckenFlaecheRechteck(double dLaenge, double dBreite)
        {
            return dLaenge * dBreite; 
        }

        public static double BeckenFlaecheRund(double dDurchmesser)
        {
            // Circle area from the diameter. BeckenFlaecheRing subtracts the inner circle the same
            // way.
            return Math.Pow(dDurchmesser, 2.0) * Math.PI / 4.0; 
        }

        public static double BeckenFlaecheRing(double dAussendurchmesser, double dInnendurchmesser)
        {
            return (Math.Pow(dAussendurchmesser, 2.0) - Math.Pow(dInnendurchmesser, 2.0)) * Math.PI / 4.0; 
        }

        public static double BeckenVolumenRechteck(double dLaenge, double dBreite, double dHoehe)
        {
            return dLaenge * dBreite * dHoehe;
        }

        public static double BeckenVolumenRund(double dDurchmesser, double dHoehe)
        {
            return Math.Pow(dDurchmesser, 2.0) * Math.PI * dHoehe / 4.0; 
        }

        public static double BeckenVolumenRing(double dAussendurchmesser, double dInnendurchmesser, double dHoehe)
        {
            return (Math.Pow(dAussendurchmesser, 2.0) - Math.Pow(dInnendurchmesser, 2.0)) * Math.PI / 4.0 * dHoehe;
        }

        //fd = 1 + 0,5 tLB / 10,35
        public static double fd(bool bDruckluft, double dWassertiefe, int iDruckbelueftung_Bauhoehe)
        {
            double dtL = dWassertiefe;
            double kTief = 0.5; // =0,5

            // Compressed air counts only the blowing depth, water depth less the installation
            // height in millimetres, with coefficient 0.5. Surface aeration uses the full depth
            // with 0.07. Example: depth 6 with height 300 gives 1 + 0.5 x 5.7 / 10.35 ≈ 1.275, and
            // surface aeration at 6 gives ≈ 1.041.
            if (!bDruckluft)
            {
                kTief = 0.07; //=0,07
            }
            else
            {
                // Dividing by 1000.0 keeps the millimetre conversion in floating point; integer
                // division would turn 300 / 1000 into 0.
                dtL = dWassertiefe - iDruckbelueftung_Bauhoehe / 1000.0;
            }
            return 1.0 + kTief * dtL / 10.35; 
        }

        public static double Einblastiefe(double dWassertiefe, int iDruckbelueftung_Bauhoehe)
        {
            return dWassertiefe - iDruckbelueftung_Bauhoehe / 1000.0;    
        }

        public static double cs(double dTemperatur)
        {
            // Example: 20 °C gives 2234.34 / 65.93^1.31403 ≈ 2234.34 / 245.7 ≈ 9.09. Warmer water
            // gives lower values.
            double dzaehler = 2234.34;
            double dversatz = 45.93;
            double dexp = 1.31403;
            double ds = dTemperatur + dversatz;

            ds = Math.Pow(ds, dexp);
            ds = dzaehler / ds;

            return ds;
        }

        //VioSim - CO
        public static double SOTR(bool bDruckluft, double dOVh, double dSauerstoffzufuhrfaktor,
                                  double dWassertiefe, int iDruckbelueftung_Bauhoehe, double dTemperatur, double dc, int iSOTR, double dtL)
        {
            double dRet = 0.0;

            // Code 1 passes dOVh to the rate overload as given, code 2 first divides it by dtL,
            // and code 3 divides by dSauerstoffzufuhrfaktor without depth or saturation terms.
            // Each case then multiplies by dtL, and any other code returns 0.
            switch (iSOTR)
            {
                case 1:
                    dRet = SOTR(bDruckluft, dOVh, dSauerstoffzufuhrfaktor, dWassertiefe, iDruckbelueftung_Bauhoehe, dTemperatur, dc, dtL);
                    dRet = dRet * dtL;
                    break;
                case 2:
                    // Example: dOVh 160 with dtL 16 passes 10 to the rate overload, and the result
                    // is multiplied by 16 again.
                    double dOV = dOVh / dtL;
                    dRet = SOTR(bDruckluft, dOV, dSauerstoffzufuhrfaktor, dWassertiefe, iDruckbelueftung_Bauhoehe, dTemperatur, dc, dtL);
                    dRet = dRet * dtL;
                    break;
                case 3:
                    dRet = dOVh / dSauerstoffzufuhrfaktor;
                    dRet = dRet * dtL;
                    break;
            }

            return dRet;
        }

        public static double SOTR(bool bDruckluft, double dOVh, double dSauerstoffzufuhrfaktor,
                                  double dWassertiefe, int iDruckbelueftung_Bauhoehe, double dTemperatur, double dc, double dtL)
        {
            // fInt works out to dtL / 24, the aerated fraction of the day, and dividing by it
            // raises the rate for shorter aeration. Example: dtL 16 gives fInt ≈ 0.667 and a
            // factor of 1.5. A dtL of 0 gives fInt 0 and an infinite result.
            double dTsgrenz = dtL / 24.0;
            double dfBF = 1.0 - dTsgrenz;
            double dfInt = 1.0 - dfBF;
            double da2020 = 1.024;

            double dfD = fd(bDruckluft, dWassertiefe, iDruckbelueftung_Bauhoehe);
            double dcs20 = cs(20.0);
            if (!bDruckluft)
            {
                dcs20 = cs(10.0); // bei Oberflächenbelüftern mit 10°C für gesetzlich bestimmte Formeln (SOTR und OCM)
            }
            double dcsT = cs(dTemperatur);

            // Built in steps: the denominator (fD x csT - dc) x 1.024^(T - 20) x transfer factor,
            // then fD x cs20 over it, then that ratio times dOVh.
            double dSOTR = (dfD * dcsT - dc) * Math.Pow(da2020, dTemperatur - 20.0) * dSauerstoffzufuhrfaktor;
            dSOTR = dfD * dcs20 / dSOTR;
            dSOTR = dOVh * dSOTR;
            dSOTR = dSOTR * 1.0 / dfInt;     // Bedarf in der Intensivbelüftungsphase

            return dSOTR;
        }

        // VioSim - dCO
        public static double SOTR(double dalphaOC, double dalpha)
        {
            // A zero dalpha gives infinity or NaN under double arithmetic rather than an
            // exception.
            return dalphaOC / dalpha;    
        }

        public static decimal Convert_OV(int iOldSOTR, int iNewSOTR, decimal decOV, double dtL, double dWassertiefe, double dTemperatur, double dc, int iDruckbelueftung_Bauhoehe)
        {
            // Converts between codes 1, 2 and 3. Going from 1 to 2 multiplies by dtL and from 2 to
            // 1 divides by it. Conversions to or from 3 apply fSuf and fInt = dtL / 24. Equal or
            // unknown codes pass the value through, and fd is always taken for compressed air.
            double dRet = 0.0;

            double dOV = Convert.ToDouble(decOV);

            double dTsgrenz = dtL / 24.0;

            double dfBF = 1.0 - dTsgrenz;
            double dfInt = 1.0 - dfBF;
            double dfD = fd(true, dWassertiefe, iDruckbelueftung_Bauhoehe);
            double dcsT = cs(dTemperatur);
            // fSuf grows as dc approaches csT x fD. Example: csT 9.09, fD 1.275, dc 2 gives 11.59
            // / 9.59 ≈ 1.209.
            double dfSuf = dcsT * dfD / (dcsT * dfD - dc);

            dRet = dOV;

            switch (iOldSOTR)     //      von dRet in        nach Eingabe
            {
                case 1: //OVh eh gemittelt in [kg/h]
                    switch (iNewSOTR)
                    {
                        case 2:
                            dRet = dOV * dtL;
                            break;
                        case 3:
                            // Example: dOV 10, fSuf 1.209, dtL 16 gives 10 x 1.209 / 0.667 ≈ 18.1.
                            dRet = dfSuf * dOV * 1.0 / dfInt;
                            break;
                    }
                    break;
                case 2:
                    switch (iNewSOTR)
                    {
                        case 1:
                            dRet = dOV / dtL;
                            break;
                        case 3:
                            dRet = dOV / dtL;
                            dRet = dfSuf * dRet * 1.0 / dfInt;
                            break;
                    }
                    break;
                case 3:
                    switch (iNewSOTR)
                    {
                        case 1:
                            // This reverses the 1-to-3 conversion by multiplying by fInt and
                            // dividing by fSuf, so a round trip returns the start value apart from
                            // the clamp below.
                            dRet = 1.0 / dfSuf * dOV * dfInt;
                            break;
                        case 2:
                            dRet = 1.0 / dfSuf * dOV * dfInt;
                            dRet = dRet * dtL;
                            break;
                    }
                    break;
            }
            // The result is clamped to 0.1 to 999999.9 before conversion to decimal, so zero or
            // negative values come back as 0.1.
            if (dRet < 0.1)
            {
                dRet = 0.1;
            }
            if (dRet > 999999.9)
            {
                dRet = 999999.9;
            }

            return Convert.ToDecimal(dRet);
        }

        // Druckverlust des Druckbelüfters [hPa]
        public static int Druckverlust(int iDruckverlust_gewaehlt, int iDruckverlust_Rohrleitung, int iDruckverlust_Schlauch, int iDruckverlust_Teller, int iDruckverlust_Platte)
        {
            // The pipe loss always counts. Codes 1, 2 and 3 add iDruckverlust_Schlauch,
            // iDruckverlust_Teller or iDruckverlust_Platte respectively, and any other code
            // returns the pipe loss alone.
            int iRet = iDruckverlust_Rohrleitung;

            switch (iDruckverlust_gewaehlt)
            {
                case 1:
                    iRet = iRet + iDruckverlust_Schlauch;
                    break;
                case 2:
                    iRet = iRet + iDruckverlust_Teller;
                    break;
                case 3:
                    iRet = iRet + iDruckverlust_Platte;
                    break;
            }

            return iRet;
        }

        // Geblaesegegendruck []
        public static int Geblaesegegendruck(double dWassertiefe, int iDruckbelueftung_Bauhoehe, int iDruckverlust_Rohrleitung, double dDruckverlust_Beluefter)
        {
            // Blowing depth times 100 plus both losses. Convert.ToInt32 rounds to the nearest
            // integer, ties to even. Example: depth 6, height 300, diffuser 40, pipe 20 gives 570
            // + 40 + 20 = 630.
            double dGegendruck = Einblastiefe(dWassertiefe, iDruckbelueftung_Bauhoehe) * 100.0 + dDruckverlust_Beluefter + iDruckverlust_Rohrleitung;
            return Convert.ToInt32(dGegendruck);
        }


        // Arbeiten im Reaktor        
        // S. 290 HB Schreiben w. v. 27.05.2015

        // QL []
        public static double QL(double dSOTR, double dSSOTE, double dWassertiefe, int iDruckbelueftung_Bauhoehe)
        {
            // Uses the same blowing depth as Einblastiefe. Example: SOTR 100, SSOTE 20, depth 6
            // with height 300 gives 100000 / 114 ≈ 877.
            double dtief = dWassertiefe - iDruckbelueftung_Bauhoehe / 1000.0;
            double dRet = 1000.0 * dSOTR / (dSSOTE * dtief);

            return dRet;
        }

        // QL_Betrieb []
        public static double QL_Betrieb(int iHoeheNN, double dAnsaugtemperatur, double dQLNorm)
        {
            // Scales by absolute intake temperature over Norm_Temperatur and by Norm_Druck over
            // the site pressure. Example: sea level at 20 °C gives 293.15 / 273.15 ≈ 1.073 times
            // dQLNorm.
            double dRet = dQLNorm * Norm_Druck * (Norm_Temperatur + dAnsaugtemperatur) / (Norm_Temperatur * pAtm(iHoeheNN));

            return dRet;
        }


        public static double QL_Betrieb_komp(double dWassertiefe, int iHoeheNN, double dQL_Betrieb, int iDruckbelueftung_Bauhoehe, int iDruckverlust_Rohrleitung, double dDruckverlust_Beluefter)
        {
            double dPatm = pAtm(iHoeheNN);
            // The absolute discharge pressure is site pressure plus blower back-pressure, both in
            // hPa. The flow is divided by their ratio to the power 5/7. Example: 1013.25 + 630
            // gives a ratio of 1.622 and a divisor of ≈ 1.413.
            double dPabs = dPatm + Geblaesegegendruck(dWassertiefe, iDruckbelueftung_Bauhoehe, iDruckverlust_Rohrleitung, dDruckverlust_Beluefter);

            double dexp = 0.7142857142857143;
            double d1 = Math.Pow(dPabs / dPatm, dexp);
            double dRet = dQL_Betrieb / d1;

            return dRet;
        }

        // DeltaT []
        public static double deltaT(double dWassertiefe, int iHoeheNN, double dAnsaugtemperatur, int iDruckbelueftung_Bauhoehe, int iDruckverlust_Rohrleitung, double dDruckverlust_Beluefter)
        {
            double dPatm = pAtm(iHoeheNN);
            double dPabs = dPatm + Geblaesegegendruck(dWassertiefe, iDruckbelueftung_Bauhoehe, iDruckverlust_Rohrleitung, dDruckverlust_Beluefter);

            // Absolute intake temperature times the pressure ratio to the power 2/7, minus the
            // absolute intake temperature. Example: ratio 1.622 at 20 °C gives 293.15 x 1.148 -
            // 293.15 ≈ 43.4 K.
            double dexp = 0.28571428571428564;
            double dRet = Math.Pow(dPabs / dPatm, dexp);
            dRet = (Norm_Temperatur + dAnsaugtemperatur) * dRet;
            dRet = dRet - dAnsaugtemperatur - Norm_Temperatur;

            return dRet;
        }

        // Dichte []
        public static double Dichte(int iHoeheNN, double dAnsaugtemperatur)
        {
            // Density rises with pressure and falls with absolute temperature. Example: sea level
            // at 0 °C returns Norm_Dichte exactly.
            double dRET = Norm_Dichte * pAtm(iHoeheNN) * Norm_Temperatur / (Norm_Druck * (Norm_Temperatur + dAnsaugtemperatur));

            return dRET;
        }

        // pAtm []
        public static double pAtm(int iHoeheNN)
        {
            // Barometric height formula based on 288.15 K and a lapse of 0.0065 K per metre.
            // Example: 500 m gives 0.98872^5.255 x 1013.25 ≈ 954.6 hPa.
            double dPatm = Math.Pow(1.0 - 0.0065 * iHoeheNN / 288.15, 5.255) * Norm_Druck;

            return dPatm;
        }

        // Flaeche_Rohr [m²]    Durchströmter Querschnitt = Gasungsfläche
        public static double Flaeche_Rohr(double dQLkomp, double dvLuft)
        {
            // Divides the hourly flow by 3600 for a per-second flow, then by the velocity for the
            // cross-section.
            return dQLkomp / (3600.0 * dvLuft);
        }

        // Freier_Rohrdurchmesser []
        public static double Freier_Rohrdurchmesser(double dQLkomp, double dvLuft)
        {
            double dFläche_Rohr = Flaeche_Rohr(dQLkomp, dvLuft);
            // Diameter of a circle of that area, times 1000. Example: area 0.006 gives √0.00764 ≈
            // 0.0874, so 87.4.
            double dD_Rohr = Math.Sqrt(dFläche_Rohr * 4.0 / Math.PI) * 1000.0;

            return dD_Rohr;
        }

        // Freie_Quadratrohrbreite []
        public static double Freie_Quadratrohrbreite(double dQLkomp, double dvLuft)
        {
            double dFläche_Rohr = Flaeche_Rohr(dQLkomp, dvLuft);
            double dB_Rohr = Math.Sqrt(dFläche_Rohr) * 1000.0;

            return dB_Rohr;
        }

        // Freier_Rohrdurchmesser_DN []
        public static double Freier_Rohrdurchmesser_DN(double dQLkomp, double dvLuft)
        {
            double dD_Rohr = Freier_Rohrdurchmesser(dQLkomp, dvLuft);

            // Picks the first series entry strictly larger than the diameter, so an exact match
            // moves up one size (100.0 becomes 125). Setting i to the array length ends the loop
            // after the first hit. A diameter of 10000 or more keeps its unrounded value. Example:
            // 87.4 becomes 100.
            for (int i = 0; i < m_iDN.Length; ++i)
            {
                if (m_iDN[i] > dD_Rohr)
                {
                    dD_Rohr = m_iDN[i];
                    i = m_iDN.Length;
                }
            }

            return dD_Rohr;
        }

        public static double Leistungsdichte(double dVolumen, int iAnzahl, double dNennleistung)
        {
            // Example: 2 units of 5.5 over a volume of 1000 gives 11.
            return iAnzahl * dNennleistung * 1000.0 / dVolumen; 
        }

        public static double Leistungsdichte_Soll(double dVolumen, int iAnzahl, double dR_Leistungsdichte)
        {
            // Inverse of Leistungsdichte, giving power per unit. Example: density 11, volume 1000,
            // 2 units gives 5.5.
            return (dR_Leistungsdichte * dVolumen) / iAnzahl / 1000.0;
        }

        public static double Interpolation(double dSoll, double x1, double x2, double y1, double y2 ) 
        {
            // The target value comes first here, unlike the Interpolation_ variants. Equal x1 and
            // x2 divide by zero and give infinity or NaN.
            double x = (x2 - x1);
            double y = (y2 - y1);
            return (dSoll - x1) / x * y + y1; 
        }

        //Kreisförmige Einblasvorrichtung, Winkel in °
        public static double Position_Y(double dRadius, double dWinkel)
        {
            // Degrees are converted to radians before Math.Sin and Math.Cos. Position_X and
            // Position_Y together place a point on a circle of dRadius around the origin.
            return Math.Sin(dWinkel * Math.PI / 180.0) * dRadius;
        }

        public static double Position_X(double dRadius, double dWinkel)
        {
            return Math.Cos(dWinkel * Math.PI / 180.0) * dRadius;
        }

        public static int AnzahlBeluefterElemente(double dLuftmenge_Ist, double dBeluefterbeaufschlagung, double dGasungslaenge)
        {
            // A zero rate or length returns 0. Otherwise the count is rounded up so the air flow
            // is fully covered. Example: 500 / 8 / 10 = 6.25, giving 7 elements.
            if (dBeluefterbeaufschlagung == 0.0 || dGasungslaenge == 0.0)
            {
                return 0; 
            }
            return Convert.ToInt32(Math.Ceiling(dLuftmenge_Ist / dBeluefterbeaufschlagung / dGasungslaenge)); 
        }

        public static int AnzahlBeluefterElemente(double dLuftmenge_Ist, double dBeluefterbeaufschlagung)
        {
            // This overload has no zero check. A zero dBeluefterbeaufschlagung with a positive
            // flow gives infinity, which Convert.ToInt32 rejects with an OverflowException.
            return Convert.ToInt32(Math.Ceiling(dLuftmenge_Ist / dBeluefterbeaufschlagung)); 
        }

        public static double PAel(string strPK, string strEta, bool bFU, double dVerlusteFu, double dVerlusteMechanik)
        {
            double dRet = 0.0;

            double dPK = Convert.ToDouble(strPK);
            double dEta = Convert.ToDouble(strEta);
            if (bFU)
            {
                // Loss percentages raise the shaft power multiplicatively, then the result is
                // divided by the efficiency in percent. Example: 30 with 3 % and 2 % losses at 95
                // % gives 30 x 1.03 x 1.02 / 0.95 ≈ 33.18.
                dRet = dPK * (1.0 + dVerlusteFu / 100.0) * (1.0 + dVerlusteMechanik / 100.0) / (dEta / 100.0);
            }
            else
            {
                dRet = dPK * (1.0 + dVerlusteMechanik / 100.0) / (dEta / 100.0);
            }

            return dRet;
        }

        public static double PAel(double dPK, double dEta, double dVerlusteFu, double dVerlusteMechanik)
        {
            // Same result as the string overload with bFU true.
            return dPK * (1.0 + dVerlusteFu / 100.0) * (1.0 + dVerlusteMechanik / 100.0) / (dEta / 100.0);
        }

        public static double PAel(double dPK, double dEta, double dVerlusteMechanik)
        {
            // Same result as the string overload with bFU false.
            return dPK * (1.0 + dVerlusteMechanik / 100.0) / (dEta / 100.0);
        }

        public static void Kosten_G(double SOTR, double SAE, double dTarifHT, double dTarifNT, bool bNT, double dFrachtFaktor, ref double dKostenHT, ref double dKostenNT, double dBelueftungszeit)
        {
            // Power is SOTR over SAE, and cost is power times tariff times dBelueftungszeit. With
            // bNT set, dFrachtFaktor is the percentage billed at dTarifHT and the rest goes to
            // dTarifNT. Example: 60 bills 60 % high and 40 % low.
            double dWatt = SOTR / SAE;

            if (!bNT)
            {
                dKostenNT = 0.0; 
                dKostenHT = dWatt * dTarifHT * dBelueftungszeit;
            }
            else
            {
                dKostenNT = dWatt * dTarifNT * ((100.0 - dFrachtFaktor) / 100.0) * dBelueftungszeit;
                dKostenHT = dWatt * dTarifHT * (dFrachtFaktor / 100.0) * dBelueftungszeit;
            }
        }

        public static void Kosten_R(double dZeit, double PN, int iAnzahlR, int iAnzahlR_belueftet, double dTarifHT, double dTarifNT, bool bNT, double dFrachtFaktor, double dZeitNT, ref double dKostenHT, ref double dKostenNT)
        {
            if (!bNT)
            {
                dKostenNT = 0.0;

                // When every mixer is aerated, all units run 24 h at the high tariff. Otherwise
                // the aerated ones run dZeit hours and all units run the remaining 24 - dZeit.
                // Example: 4 units, 2 aerated, dZeit 16 gives (16 x 2 + 8 x 4) x PN x dTarifHT.
                if (iAnzahlR == iAnzahlR_belueftet)
                {
                    dKostenHT = 24.0 * PN * iAnzahlR * dTarifHT;
                }
                else
                {
                    dKostenHT = dZeit * PN * iAnzahlR_belueftet * dTarifHT;
                    dKostenHT = dKostenHT + (24.0 - dZeit) * PN * iAnzahlR * dTarifHT;
                }
            }
            else
            {
                double dLeistung = 0.0;

                if (iAnzahlR == iAnzahlR_belueftet)
                {
                    dLeistung = PN * iAnzahlR;
                    dKostenNT = dLeistung * dZeitNT * dTarifNT;
                    dKostenHT = dLeistung * (24.0 - dZeitNT) * dTarifHT;
                }
                else
                {
                    double dZeitHT = 24.0 - dZeitNT;

                    double dKostenNT_belueftet = iAnzahlR_belueftet * PN * dTarifNT * dZeitNT;
                    double dKostenHT_belueftet = iAnzahlR_belueftet * PN * dTarifHT * dZeitHT;

                    //Anzahl der zusätzlichen Rührwerke (die in Betrieb genommen werden)
                    int iAnzahlR_zusaetzlich = iAnzahlR - iAnzahlR_belueftet;
                    // The extra mixers run only outside the aeration time, and those hours are
                    // split between tariffs in proportion to dZeitHT and dZeitNT. Example: dZeit
                    // 16 and dZeitNT 8 give 8 such hours, ≈ 5.33 at HT and 2.67 at NT.
                    double dZeitHT_unbelueftet = (24.0 - dZeit) * dZeitHT / 24.0;
                    double dZeitNT_unbelueftet = (24.0 - dZeit) * dZeitNT / 24.0;

                    dKostenNT = dKostenNT_belueftet;
                    dKostenNT = dKostenNT + iAnzahlR_zusaetzlich * PN * dTarifNT * dZeitNT_unbelueftet;

                    dKostenHT = dKostenHT_belueftet;
                    dKostenHT = dKostenHT + iAnzahlR_zusaetzlich * PN * dTarifHT * dZeitHT_unbelueftet;
                }
            }
        }

        public static double DFAKE(double dZinssatz, double dZeit)
        {
            // The rate is given in percent. Example: 5 % over 10 years gives 1 / 1.62889 ≈ 0.614.
            dZinssatz = dZinssatz / 100.0;
            double d1 = 1.0 + dZinssatz;
            d1 = Math.Pow(d1, dZeit);
            d1 = 1.0 / d1;

            return d1;
        }

        public static double DFAKR(double dZinssatz, double dZeit)
        {
            // Annuity present-value factor. Example: 5 % over 10 gives 0.62889 / 0.08144 ≈ 7.72. A
            // 0 % rate divides 0 by 0 and yields NaN.
            double ds = dZinssatz / 100.0;
            double frest = ds + 1.0;
            double erg = Math.Pow(frest, dZeit);
            erg = (erg - 1.0) / (ds * erg);

            return erg;
        }

        public static double DFAKRP(double dPreissteigerung, double dZinssatz, double dZeit)
        {
            double dRet = 0.0;

            // Equal rates would make the general formula divide by zero. dZeit is the value that
            // formula approaches as the rates meet.
            if (dPreissteigerung == dZinssatz)
            {
                dRet = dZeit;
            }
            else
            {
                double dZ = 1.0 + dZinssatz / 100.0;      //auf- und abzinsen
                double dP = 1.0 + dPreissteigerung / 100.0;

                // Example: price rise 2 %, rate 5 %, 10 years gives 0.40990 / (1.62889 x 0.03) x
                // 1.02 ≈ 8.56.
                double fzaehler = Math.Pow(dZ, dZeit) - Math.Pow(dP, dZeit);
                double fnenner = Math.Pow(dZ, dZeit);
                fnenner = fnenner * (dZ - dP);

                dRet = fzaehler / fnenner;
                dRet = dP * dRet;
            }

            return dRet;
        }

        public static double LK(double dKosten, double dPreissteigerung, double dZinssatz, double dZeit)
        {
            // Present value of a cost stream that grows by dPreissteigerung per period, discounted
            // at dZinssatz.
            return DFAKRP(dPreissteigerung, dZinssatz, dZeit) * dKosten;
        }

        public static double Interpolation_absteigend(double x1, double x2, double y1, double y2, double x)  // für absteigende Geraden
        {
            // The line passes through (x1, y1) and (x2, y2) and is evaluated from the x2 end, so x
            // outside that range is extrapolated. Equal x1 and x2 divide by zero.
            return y2 + (y1 - y2) / (x1 - x2) * (x - x2);
        }

        public static double Interpolation_aufsteigend(double x1, double x2, double y1, double y2, double x)  // für aufsteigende Geraden
        {
            // Algebraically the same line as Interpolation_absteigend, so either one works for
            // rising and falling lines.
            return y2 - (y2 - y1) / (x2 - x1) * (x2 - x);
        }
    }
}
