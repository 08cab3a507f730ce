/*
 * Checks the static formulas of AeroFunction one group per test, with no files or shared state.
 * Each Assert.Equal with a third argument compares after rounding both sides to that many
 * decimals, so the tolerance loosens for the large SOTR and pipe values. Several expected values
 * reuse earlier ones: the 5.75 m blowing depth feeds the depth factor, and the 1013.25 + 655 hPa
 * pressures feed the compression checks.
 */
using System;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	/// <summary>
	/// The aeration design formulas; the expected values are the formulas worked by hand.
	/// </summary>
	public class AeroFunctionTests
	{
		[Fact]
		public void BasinsDepthFactorAndSaturation()
		{
			// π is π·2²/4, so the argument is read as a diameter.
			Assert.Equal(Math.PI, AeroFunction.BeckenFlaecheRund(2.0), 10);
			// π × (4² − 2²) / 4 = 3π, the ring between diameters 4 and 2.
			Assert.Equal(3.0 * Math.PI, AeroFunction.BeckenFlaecheRing(4.0, 2.0), 10);
			// The 3π ring area times the depth 4.
			Assert.Equal(12.0 * Math.PI, AeroFunction.BeckenVolumenRing(4.0, 2.0, 4.0), 10);
			Assert.Equal(60.0, AeroFunction.BeckenVolumenRechteck(5.0, 3.0, 4.0), 10);
			Assert.Equal(8.0, AeroFunction.LaengeUmlaufbecken(5.0, 3.0), 10);
			// 100 × 0.5 / 50 = 1.0.
			Assert.Equal(1.0, AeroFunction.Belegungsdichte(100, 0.5, 50.0), 10);
			// 6 m of water depth less the 250 mm height of the diffusers.
			Assert.Equal(5.75, AeroFunction.Einblastiefe(6.0, 250), 10);
			// With compressed air the factor uses 0.5 and the blowing depth 5.75, without it 0.07
			// and the full depth 6.0, both over 10.35.
			Assert.Equal(1.0 + 0.5 * 5.75 / 10.35, AeroFunction.fd(true, 6.0, 250), 10);
			Assert.Equal(1.0 + 0.07 * 6.0 / 10.35, AeroFunction.fd(false, 6.0, 250), 10);
			// Saturation at 20 °C; the next test uses it as 9.09535.
			Assert.Equal(9.0954, AeroFunction.cs(20.0), 4);
		}

		[Fact]
		public void SOTR_InItsThreeModesAndAnUnknownOne()
		{
			// 24 aerated hours: fD = 1.27778, cs20 = 9.09535, so 10 / 0.5 × fD·cs20 / (fD·cs20 − 2).
			double dBasis = 24.15721;
			// The eight-argument form takes the aerated hours directly.
			Assert.Equal(dBasis, AeroFunction.SOTR(true, 10.0, 0.5, 6.0, 250, 20.0, 2.0, 24.0), 4);
			// Mode 1 expects the hourly figure times the 24 hours; it gets three decimals because
			// the value is near 580.
			Assert.Equal(dBasis * 24.0, AeroFunction.SOTR(true, 10.0, 0.5, 6.0, 250, 20.0, 2.0, 1, 24.0), 3);
			Assert.Equal(dBasis, AeroFunction.SOTR(true, 10.0, 0.5, 6.0, 250, 20.0, 2.0, 2, 24.0), 4);
			// Mode 3 drops the saturation factor: 10 / 0.5 × 24 = 480.
			Assert.Equal(480.0, AeroFunction.SOTR(true, 10.0, 0.5, 6.0, 250, 20.0, 2.0, 3, 24.0), 10);
			// An unlisted mode 4 gives exactly 0 rather than throwing.
			Assert.Equal(0.0, AeroFunction.SOTR(true, 10.0, 0.5, 6.0, 250, 20.0, 2.0, 4, 24.0));
			// Halving the aerated hours to 12 doubles the rate: dBasis × 24 / 12.
			Assert.Equal(2.0 * dBasis, AeroFunction.SOTR(true, 10.0, 0.5, 6.0, 250, 20.0, 2.0, 12.0), 4);
			// 1.0 / 0.8 = 1.25.
			Assert.Equal(1.25, AeroFunction.SOTR(1.0, 0.8), 10);
		}

		[Fact]
		public void ConvertOV_BetweenDemandFormsAndClamped()
		{
			// csT·fD / (csT·fD − 2) = 1.20786, over the share 12/24 of the day.
			Assert.Equal(24.1572, (double)AeroFunction.Convert_OV(1, 3, 10m, 12.0, 6.0, 20.0, 2.0, 250), 4);
			// Form 1 to form 2 multiplies by the 12 hours: 10 × 12 = 120.
			Assert.Equal(120.0, (double)AeroFunction.Convert_OV(1, 2, 10m, 12.0, 6.0, 20.0, 2.0, 250), 10);
			// The reverse: 120 / 12 = 10.
			Assert.Equal(10.0, (double)AeroFunction.Convert_OV(2, 1, 120m, 12.0, 6.0, 20.0, 2.0, 250), 10);
			// 0.001 × 12 = 0.012 is raised to the floor 0.1.
			Assert.Equal(0.1m, AeroFunction.Convert_OV(1, 2, 0.001m, 12.0, 6.0, 20.0, 2.0, 250));
			// 100000 × 24 = 2400000 is cut to the ceiling 999999.9.
			Assert.Equal(999999.9m, AeroFunction.Convert_OV(1, 2, 100000m, 24.0, 6.0, 20.0, 2.0, 250));
		}

		[Fact]
		public void PressureLossesAirFlowsAndDensity()
		{
			// Code 2 yields 50; code 9 yields 30, the value passed second.
			Assert.Equal(50, AeroFunction.Druckverlust(2, 30, 10, 20, 40));
			Assert.Equal(30, AeroFunction.Druckverlust(9, 30, 10, 20, 40));
			// 655 = 575 + 30 + 50, the 5.75 m blowing depth counted as 575 hPa.
			Assert.Equal(655, AeroFunction.Geblaesegegendruck(6.0, 250, 30, 50.0));
			Assert.Equal(1013.25, AeroFunction.pAtm(0), 10);
			// 500 m above sea level lowers the pressure to about 954.6 hPa.
			Assert.Equal(954.6, AeroFunction.pAtm(500), 1);
			Assert.Equal(1.275, AeroFunction.Dichte(0, 0.0), 10);
			// 1000 × 100 / (20 × 5.75), dividing by the blowing depth.
			Assert.Equal(1000.0 * 100.0 / (20.0 * 5.75), AeroFunction.QL(100.0, 20.0, 6.0, 250), 10);
			// Scales 1000 from 273.15 K to 293.15 K at sea level.
			Assert.Equal(1000.0 * 293.15 / 273.15, AeroFunction.QL_Betrieb(0, 20.0, 1000.0), 10);
			// 1668.25 hPa against 1013.25 hPa, compressed with exponent 1/1.4 and 0.4/1.4.
			Assert.Equal(700.366, AeroFunction.QL_Betrieb_komp(6.0, 0, 1000.0, 250, 30, 50.0), 3);
			// 293.15 × ((1668.25 / 1013.25)^(0.4/1.4) − 1) = 44.884 K of heating by compression
			// from 20 °C.
			Assert.Equal(44.884, AeroFunction.deltaT(6.0, 0, 20.0, 250, 30, 50.0), 3);
		}

		[Fact]
		public void PipeSizesAndTheNextLargerDN()
		{
			// 3600 m³/h is 1 m³/s; at 10 m/s that needs 0.1 m².
			Assert.Equal(0.1, AeroFunction.Flaeche_Rohr(3600.0, 10.0), 10);
			// √(4 × 0.1 / π) = 0.356825 m, returned in mm.
			Assert.Equal(356.825, AeroFunction.Freier_Rohrdurchmesser(3600.0, 10.0), 3);
			// √0.1 = 0.316228 m, the side of a square duct of the same area.
			Assert.Equal(316.228, AeroFunction.Freie_Quadratrohrbreite(3600.0, 10.0), 3);
			// The free diameter of 356.8 mm is rounded up to the next DN, 400.
			Assert.Equal(400.0, AeroFunction.Freier_Rohrdurchmesser_DN(3600.0, 10.0));
			// 100 m² of free area gives 11283.792 mm; the test expects this bare diameter back,
			// not a DN.
			Assert.Equal(11283.792, AeroFunction.Freier_Rohrdurchmesser_DN(360000.0, 1.0), 3);
		}

		[Fact]
		public void PowerDensityInterpolationAndCirclePositions()
		{
			// 2 × 5 kW on 1000 m³ is 10 W/m³; the target form in the next assertion inverts it to
			// 5 kW a unit.
			Assert.Equal(10.0, AeroFunction.Leistungsdichte(1000.0, 2, 5.0), 10);
			Assert.Equal(5.0, AeroFunction.Leistungsdichte_Soll(1000.0, 2, 10.0), 10);
			Assert.Equal(50.0, AeroFunction.Interpolation(5.0, 0.0, 10.0, 0.0, 100.0), 10);
			// Both variants put x = 2 halfway between 1 and 3 and so give 1.5; the descending one
			// receives its y values as 2, 1.
			Assert.Equal(1.5, AeroFunction.Interpolation_absteigend(1.0, 3.0, 2.0, 1.0, 2.0), 10);
			Assert.Equal(1.5, AeroFunction.Interpolation_aufsteigend(1.0, 3.0, 1.0, 2.0, 2.0), 10);
			// Angles are in degrees: 2 × cos 60° = 1 and 2 × sin 30° = 1.
			Assert.Equal(1.0, AeroFunction.Position_X(2.0, 60.0), 10);
			Assert.Equal(1.0, AeroFunction.Position_Y(2.0, 30.0), 10);
		}

		[Fact]
		public void AnzahlBeluefterElemente_RoundsUpAndGuardsZero()
		{
			// 1001 / 8 = 125.125 is rounded up to 126; a zero in either divisor gives 0 rather
			// than an error.
			Assert.Equal(126, AeroFunction.AnzahlBeluefterElemente(1001.0, 8.0, 1.0));
			Assert.Equal(0, AeroFunction.AnzahlBeluefterElemente(1000.0, 0.0, 1.0));
			Assert.Equal(0, AeroFunction.AnzahlBeluefterElemente(1000.0, 8.0, 0.0));
			// The two-argument form matches a third argument of 1.0: 1000 / 8 = 125.
			Assert.Equal(125, AeroFunction.AnzahlBeluefterElemente(1000.0, 8.0));
		}

		[Fact]
		public void PAel_WithAndWithoutConverter()
		{
			// Percent values come as strings; 90 % efficiency divides, and the 3 % converter loss
			// applies only when the flag is true, the 2 % always.
			Assert.Equal(10.0 * 1.03 * 1.02 / 0.9, AeroFunction.PAel("10", "90", true, 3.0, 2.0), 10);
			Assert.Equal(10.0 * 1.02 / 0.9, AeroFunction.PAel("10", "90", false, 3.0, 2.0), 10);
			// The four-number overload includes the converter loss and the three-number one leaves
			// it out.
			Assert.Equal(10.0 * 1.03 * 1.02 / 0.9, AeroFunction.PAel(10.0, 90.0, 3.0, 2.0), 10);
			Assert.Equal(10.0 * 1.02 / 0.9, AeroFunction.PAel(10.0, 90.0, 2.0), 10);
		}

		[Fact]
		public void Kosten_WithAndWithoutOffPeakRates()
		{
			// Starting at −1 proves that each call writes both outputs, including the zero for the
			// off-peak part.
			double dHT = -1.0, dNT = -1.0;
			// 100 kg/h at 2 kg/kWh is 50 kW over 8760 h.
			AeroFunction.Kosten_G(100.0, 2.0, 0.2, 0.1, false, 60.0, ref dHT, ref dNT, 8760.0);
			Assert.Equal(87600.0, dHT, 6);
			Assert.Equal(0.0, dNT);
			// 60 % of the energy at 0.2 gives 52560 and the other 40 % at 0.1 gives 17520.
			AeroFunction.Kosten_G(100.0, 2.0, 0.2, 0.1, true, 60.0, ref dHT, ref dNT, 8760.0);
			Assert.Equal(52560.0, dHT, 6);
			Assert.Equal(17520.0, dNT, 6);

			// Two of four 5 kW mixers aerated 16 h; off-peak 8 h a day.
			AeroFunction.Kosten_R(16.0, 5.0, 4, 2, 0.2, 0.1, false, 0.0, 8.0, ref dHT, ref dNT);
			// 2 × 5 kW × 16 h + 4 × 5 kW × 8 h = 320 kWh, at 0.2 that is 64; with all four in the
			// aerated hours 480 kWh gives 96.
			Assert.Equal(64.0, dHT, 10);
			Assert.Equal(0.0, dNT);
			AeroFunction.Kosten_R(16.0, 5.0, 4, 4, 0.2, 0.1, false, 0.0, 8.0, ref dHT, ref dNT);
			Assert.Equal(96.0, dHT, 10);
			AeroFunction.Kosten_R(16.0, 5.0, 4, 2, 0.2, 0.1, true, 0.0, 8.0, ref dHT, ref dNT);
			// Off-peak for 8 of 24 hours: 320 × 2/3 × 0.2 = 42.67 and 320 × 1/3 × 0.1 = 10.67; for
			// 480 kWh these become 64 and 16.
			Assert.Equal(32.0 + 32.0 / 3.0, dHT, 10);
			Assert.Equal(8.0 + 8.0 / 3.0, dNT, 10);
			AeroFunction.Kosten_R(16.0, 5.0, 4, 4, 0.2, 0.1, true, 0.0, 8.0, ref dHT, ref dNT);
			Assert.Equal(64.0, dHT, 10);
			Assert.Equal(16.0, dNT, 10);
		}

		[Fact]
		public void DiscountFactorsAndCosts()
		{
			Assert.Equal(1.0 / Math.Pow(1.05, 10.0), AeroFunction.DFAKE(5.0, 10.0), 10);
			// (1.05^10 − 1) / (0.05 × 1.05^10) = 7.72173.
			Assert.Equal(7.72173, AeroFunction.DFAKR(5.0, 10.0), 5);
			// With equal growth and interest rates each year counts once, so 10 years give exactly
			// 10.
			Assert.Equal(10.0, AeroFunction.DFAKRP(3.0, 3.0, 10.0));
			// 1.02 × (1.05^10 − 1.02^10) / (1.05^10 × 0.03)
			Assert.Equal(8.55587, AeroFunction.DFAKRP(2.0, 5.0, 10.0), 5);
			// 100 times the factor 8.55587 of the assertion before.
			Assert.Equal(855.587, AeroFunction.LK(100.0, 2.0, 5.0, 10.0), 3);
		}
	}
}
