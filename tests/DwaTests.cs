/*
 * Tests the DWA design chain, whose steps return dictionaries of named values with IterationFailed
 * set to 1 when an iteration gives up. TTSi fixes one plant and varies only the basin volume and
 * the starting sludge age; VdVbbi fixes calculation code 4 and varies only the nitrate to
 * denitrify. The other tests check single steps and their clamping of negative results to zero.
 */
using System;
using System.Collections.Generic;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	/// <summary>
	/// The DWA-A 131 / DWA-M 229 design chain.
	/// </summary>
	public class DwaTests
	{
		// 10000 m³/d, COD 600 mg/l, solids 250 mg/l, 3.5 kg/m³ in the basin, 12 °C. At a sludge age
		// of 15 d the excess sludge fills 10841 m³.
		private static Dictionary<string, double> TTSi(double dVBB, double dtTSmin)
		{
			// Only the basin volume and the starting sludge age vary; 1.5 and 12.0 go into the
			// aerobic sludge age.
			return AeroFunction.DWAM229_tTSi(10000.0, dVBB, 600.0, 250.0, 3.5, 0.3, 0.67, 0.17, 0.3, 0.0, 0.42, dtTSmin, 1.5, 12.0, 0.0, 0.0, 0.0, false);
		}

		[Fact]
		public void DWAM229_tTSi_IteratesTheSludgeAgeToTheBasinVolume()
		{
			Dictionary<string, double> result = TTSi(10841.0, 10.0);

			Assert.Equal(0.0, result["IterationFailed"]);
			// The iteration stops within 0.01 % of the target volume, so the volume is checked
			// relatively.
			Assert.True(Math.Abs(10841.0 - result["VBBi"]) / 10841.0 <= 0.0001);
			Assert.Equal(15.0, result["tTSi"], 2);
			// 1.5 × 3.4 × 1.103^(15 − 12), the temperature correction for 12 °C.
			Assert.Equal(1.5 * 3.4 * Math.Pow(1.103, 3.0), result["tTSa"], 10);
			// The organic nitrogen in the biomass is 7 % of its COD.
			Assert.Equal(0.07 * result["XcsbBM"], result["XorgNBM"], 10);
		}

		[Fact]
		public void DWAM229_tTSi_WithoutStartAgeSkipsTheLoop()
		{
			// A starting age of 0 skips the loop: VBBi and tTSi stay 0 and it does not count as a
			// failure.
			Dictionary<string, double> result = TTSi(10841.0, 0.0);

			Assert.Equal(0.0, result["VBBi"]);
			Assert.Equal(0.0, result["tTSi"]);
			Assert.Equal(0.0, result["IterationFailed"]);
		}

		// Code 4 (alpha = 1): OVCD = 0.75 × OVC × VD/VBB with OVC = 400 − 100 = 300, starting at
		// VD/VBB = 1 − 7.5 / 15 = 0.5.
		private static Dictionary<string, double> VdVbbi(double dSNO3D)
		{
			return AeroFunction.DWAM229_VdVbbi(15.0, 7.5, dSNO3D, 400.0, 0.5, 0.67, 0.0, 0.42, 100.0, 0.0, 0.0, 4);
		}

		[Fact]
		public void DWAM229_VdVbbi_IteratesTheShareUntilXIsOne()
		{
			// X = 1 at VD/VBB = 0.3 for SNO3D = 0.3 × 0.75 × 300 / 2.86.
			Dictionary<string, double> result = VdVbbi(0.3 * 0.75 * 300.0 / 2.86);

			Assert.Equal(0.0, result["IterationFailed"]);
			// The maximum is the starting share, 1 − 7.5 / 15.
			Assert.Equal(0.5, result["VdVbbMax"], 10);
			Assert.Equal(0.3, result["VdVbbi"], 3);
			Assert.Equal(1.0, result["X"], 2);
			Assert.Equal(300.0, result["OVC"], 10);
			Assert.Equal(0.3 * 0.75 * 300.0 / 2.86, result["SNO3Dist"], 1);
		}

		[Fact]
		public void DWAM229_VdVbbi_StopsAtTheLowerLimit()
		{
			// Even the floor 0.2 gives 0.2 × 225 / 2.86 ≈ 15.7, far above 5, so the share stops at
			// 0.2, fails and reports SNO3Dist as 0.
			Dictionary<string, double> result = VdVbbi(5.0);

			Assert.Equal(1.0, result["IterationFailed"]);
			Assert.Equal(0.2, result["VdVbbi"]);
			Assert.Equal(0.0, result["SNO3Dist"]);
		}

		[Fact]
		public void DWAM229_SNO3Dist_ForPrecedingDenitrification()
		{
			// Code 2: OVC,la = 0.5 × 400 × 0.33 = 66, OVCD = 0.75 × (66 + 234 × 0.3^0.68).
			Dictionary<string, double> result = AeroFunction.DWAM229_SNO3Dist(0.3, 400.0, 0.5, 0.67, 0.0, 0.42, 100.0, 0.0, 0.0, 2);

			// 234 is what remains of OVC = 300 after the 66.
			double dOVCD = 0.75 * (66.0 + 234.0 * Math.Pow(0.3, 0.68));
			Assert.Equal(66.0, result["OVCla_vorg"], 10);
			Assert.Equal(dOVCD, result["OVCD"], 10);
			Assert.Equal(dOVCD / 2.86, result["SNO3Dist"], 10);
		}

		[Fact]
		public void DWAM229_Interpolation_fC_fN_InBandsAndBetweenLoads()
		{
			// Low load at 5 days gives fC 1.275 and fN 2.4.
			Dictionary<string, double> result = AeroFunction.DWAM229_Interpolation_fC_fN(1000.0, 5.0);
			Assert.Equal(1.275, result["fC"], 10);
			Assert.Equal(2.4, result["fN"], 10);

			// Halfway between 2400 and 12000: fN runs from 2.1 at 10 d to 1.75 at 15 d.
			result = AeroFunction.DWAM229_Interpolation_fC_fN(7200.0, 12.0);
			Assert.Equal(1.18, result["fC"], 10);
			// At 12 d: 2.1 − 0.35 × 2/5 = 1.96.
			Assert.Equal(1.96, result["fN"], 10);

			// A negative sludge age gives 1.0 for both.
			result = AeroFunction.DWAM229_Interpolation_fC_fN(7200.0, -1.0);
			Assert.Equal(1.0, result["fC"]);
			Assert.Equal(1.0, result["fN"]);
		}

		[Fact]
		public void DWAM229_AeratedHoursAndIntermittentFactor()
		{
			// Code 2 aerates all 24 h; code 3 gives 24 × (1 − 0.4) = 14.4 and code 5 24 × (1 − 0.4
			// + 0.1) = 16.8; a negative first argument gives 0.
			Assert.Equal(24.0, AeroFunction.DWAM229_tL(10.0, 0.4, 2, 0.1));
			Assert.Equal(14.4, AeroFunction.DWAM229_tL(10.0, 0.4, 3, 0.1), 10);
			Assert.Equal(16.8, AeroFunction.DWAM229_tL(10.0, 0.4, 5, 0.1), 10);
			Assert.Equal(0.0, AeroFunction.DWAM229_tL(-1.0, 0.4, 3, 0.1));

			Dictionary<string, double> code3 = AeroFunction.DWAM229_SOTR(0.4, 10.0, 0.0, 1.2, 0.6, 1.0, 1.0, 1.0, 1.0, 20.0, 2.0, 5.0, 3, 0.1);
			Dictionary<string, double> code5 = AeroFunction.DWAM229_SOTR(0.4, 10.0, 0.0, 1.2, 0.6, 1.0, 1.0, 1.0, 1.0, 20.0, 2.0, 5.0, 5, 0.1);
			// fint is 24 over the aerated hours: 24 / 14.4 = 1/0.6 and 24 / 16.8 = 1/0.7.
			Assert.Equal(1.0 / 0.6, code3["fint"], 10);
			Assert.Equal(1.0 / 0.7, code5["fint"], 10);
			// At sea level: 1.2 × cs20 / (0.6 × (1.2 × cs20 × 1013.25 / 1013 − 2)) × 10 × fint
			double dcs20 = AeroFunction.cs(20.0);
			Assert.Equal(1.2 * dcs20 / (0.6 * (1.2 * dcs20 * 1013.25 / 1013.0 - 2.0)) * 10.0 / 0.6, code3["SOTR"], 8);
		}

		[Fact]
		public void DWAM229_DemandAirFlowAndInletVolume()
		{
			Dictionary<string, double> ov = AeroFunction.DWAM229_OV(1000.0, 1.0, 300.0, 20.0, 0.0, 5.0, 1.1, 1.5, 10.0);
			Assert.Equal(107.5, ov["OVdN"], 10);
			Assert.Equal(57.2, ov["OVdD"], 10);
			// The peak factors 1.1 and 1.5 weight the two daily demands before dividing by 24.
			Assert.Equal((1.1 * (300.0 - 57.2) + 1.5 * 107.5) / 24.0, ov["OVh"], 10);
			Assert.Equal(300.0 / 2.052 / 24.0, ov["OVhmin"], 10);

			// 100 × 1000 / (20 × 5) = 1000; a zero in the divisor gives 0 rather than infinity.
			Assert.Equal(1000.0, AeroFunction.DWAM229_QLN(100.0, 20.0, 5.0), 10);
			Assert.Equal(0.0, AeroFunction.DWAM229_QLN(100.0, 0.0, 5.0));
			// With zero inputs at 1013.25 hPa the flow passes through unchanged.
			Assert.Equal(1000.0, AeroFunction.DWAM229_Q1(0.0, 0.0, 0.0, 1000.0, 1013.25)["q1"], 10);
		}

		[Fact]
		public void DWAA131_StepsClampNegativeResultsToZero()
		{
			// 100 − 150 would be negative and is clamped to 0; 150 − 100 stays 50.
			Assert.Equal(0.0, AeroFunction.DWAA131_SCSB_ZB(100.0, 150.0));
			Assert.Equal(50.0, AeroFunction.DWAA131_SCSB_ZB(150.0, 100.0));
			Assert.Equal(0.0, AeroFunction.DWAA131_SNO3D(40.0, 2.0, 1.0, 30.0, 10.0, 1.0, 0.0));
			Assert.Equal(0.0, AeroFunction.DWAA131_tTS_ist(1000.0, 3.5, 0.0, 50.0));
			Assert.Equal(0.0, AeroFunction.DWAA131_X(100.0, 0.0));
		}
	}
}
