/*
 * Checks AeroFunction's oxygen-demand helpers against hand-worked values for load and sludge age,
 * the three SF bands, the phosphorus split, and the nitrogen and aeration terms. The int argument
 * of Assert.Equal rounds both sides to that many decimals.
 */
using System;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	/// <summary>
	/// Oxygen demand by the older method, worked by hand.
	/// </summary>
	public class O2BedarfTests
	{
		[Fact]
		public void LoadSludgeAgeAndCarbonDemand()
		{
			Assert.Equal(450.0, AeroFunction.O2Bedarf_BdBSB5(1500, 300));
			Assert.Equal(1.0, AeroFunction.O2Bedarf_BdBSB5(1499, 1));
			Assert.Equal(3750.0, AeroFunction.O2Bedarf_EW(1500, 300), 8);
			// BdBSB5 3600 kg/d gives SF 1.625; 1.625 × 3.4 × 1.103^3
			Assert.Equal(1.625 * 3.4 * Math.Pow(1.103, 3.0), AeroFunction.O2_Bedarf_tTS_a(12000, 300, 12.0), 10);
			Assert.Equal(1.625 * 3.4 * Math.Pow(1.103, 3.0), AeroFunction.O2Bedarf_tTSaerob(12000, 300, 12.0, true, 1.5), 10);
			// With the flag false at 15 °C, where 1.103^0 is 1, the expected value uses 1.5, the
			// last argument, where the true case has the computed 1.625.
			Assert.Equal(1.5 * 3.4, AeroFunction.O2Bedarf_tTSaerob(12000, 300, 15.0, false, 1.5), 10);
			Assert.Equal(0.706, AeroFunction.O2Bedarf_FT(10.0), 3);
			Assert.Equal(450.0 / (3.0 * 1000.0 * 2), AeroFunction.O2Bedarf_BTS(1500, 300, 3.0, 1000.0, 2), 10);
			// At 15 °C: 0.15 × 10 / (1 + 1.7) + 0.56
			Assert.Equal(1.5 / 2.7 + 0.56, AeroFunction.O2_Bedarf_OVC_BSB(1500, 300, 15.0, 10.0), 10);
			Assert.Equal(450.0 * (1.5 / 2.7 + 0.56), AeroFunction.O2_Bedarf_OVd_C(1500, 300, 15.0, 10.0), 8);
		}

		[Fact]
		public void O2BedarfSF_InItsThreeBands()
		{
			// The middle case's 1.625 lies exactly halfway between the outer 1.8 and 1.45.
			Assert.Equal(1.8, AeroFunction.O2Bedarf_SF(1000, 1000));
			Assert.Equal(1.625, AeroFunction.O2Bedarf_SF(12000, 300), 10);
			Assert.Equal(1.45, AeroFunction.O2Bedarf_SF(30000, 300));
		}

		[Fact]
		public void Phosphorus_SplitsAtTheBiomassCap()
		{
			Assert.Equal(6.0, AeroFunction.O2Bedarf_XP_BM(600, 0.01), 10);
			Assert.Equal(0.0, AeroFunction.O2Bedarf_XP_BioP(600, 0.01));
			// At 0.02 the total is 12.0, but BM stops at 9.0 and the remaining 3.0 goes to BioP;
			// at 0.01 all 6.0 stays in BM.
			Assert.Equal(9.0, AeroFunction.O2Bedarf_XP_BM(600, 0.02), 10);
			Assert.Equal(3.0, AeroFunction.O2Bedarf_XP_BioP(600, 0.02), 10);
			// Faell is what remains of the 20.0 after the 1.0 and both biological shares.
			Assert.Equal(20.0 - 1.0 - 9.0 - 3.0, AeroFunction.O2Bedarf_XP_Faell(600, 0.02, 20.0, 1.0), 10);
			Assert.Equal(600.0 * 0.05, AeroFunction.O2Bedarf_XorgN_BM(600, 0.05), 10);
		}

		[Fact]
		public void NitrogenDemandAndAerationFactors()
		{
			// A negative outflow nitrate counts as 0.
			Assert.Equal(60.0 + 2.0 - 10.0 - 1.0 - 2.0, AeroFunction.O2_Bedarf_SNO3_D(60.0, 2.0, 1.0, 2.0, 10.0, -5.0), 10);
			// The 30.0 subtracted here is 600 × 0.05, the value O2Bedarf_XorgN_BM gives.
			Assert.Equal(60.0 + 2.0 - 30.0 - 2.0 - 1.0 - 20.0, AeroFunction.O2_Bedarf_SNO3AN(600, 0.05, 60.0, 2.0, 2.0, 1.0, 20.0), 10);
			Assert.Equal(47.3, AeroFunction.O2_Bedarf_OVd_N(1000, 10.0, 2.0, 3.0), 10);
			Assert.Equal(29.0, AeroFunction.O2_Bedarf_OVd_D(1000, 10.0), 10);
			Assert.Equal(1.0, AeroFunction.O2_Bedarf_f_OCM(6.0, 250, 20.0, 0.0), 10);
			Assert.Equal(Math.Pow(1.024, 10.0), AeroFunction.O2_Bedarf_f_OCO(4.0, 10.0, 0.0), 10);
		}
	}
}
