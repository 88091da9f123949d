/*
 * Unit tests for the solar hot water and heating model, run through xUnit. A shared builder fills
 * one climate, collector, tank and auxiliary set. Each test then changes a few inputs, runs
 * Method_A or Method_B, and checks the outputs against numbers worked out by hand in the test.
 * Other tests cover the XML save and load round trip, tank bookkeeping, heating season detection,
 * irradiation correction codes, backup share modes, clamping of monthly contributions and
 * recoverable tank losses. Every test builds its own objects, so no state is shared between tests
 * except the folder that the XML round trip writes to.
 */
using System;
using System.IO;
using System.Linq;
using CX_XML;
using STS;
using Xunit;

namespace Garterel.STS.Tests
{
    /// <summary>
    /// The temporary folder that the XML round trip writes its files into comes from TempFolder as
    /// the inherited field folder.
    /// </summary>
    public class SolarTests : TempFolder
    {
        // One climate, collector, tank and auxiliary, as a caller sets them.
        private static T System<T>(int method, int mode) where T : Solar_Base, new()
        {
            // The type parameter chooses the system kind, so one setup serves the solar-only,
            // preheat and solar-plus tests alike.
            T s = new T();
            s.method = method;
            s.Mode = mode;
            s.water_day_use = 200;
            // These are the two need points that fsol_n, i_Qpar and Qbu_sol_int_n are paired with.
            // The method A tests interpolate linearly between them over a span of 4000 - 1000 =
            // 3000.
            s.Qd_n = new double[] { 1000, 4000 };
            s.Solar_Climat.Tcw = 10;
            s.Solar_Climat.latitude = 45;
            s.Solar_Climat.U_Im = new double[] { 60, 80, 120, 150, 170, 180, 190, 175, 140, 100, 65, 50 };
            s.Solar_Climat.Te_avg = new double[] { 2, 3, 7, 10, 14, 18, 20, 20, 16, 12, 6, 3 };
            s.Solar_Climat.Season_Optional = true;
            // Start month 9 and end month 4 form a season that wraps past the year end. The
            // heating season test checks this case.
            s.Solar_Climat.i_Heating_season = new[] { 9, 4 };
            s.Solar_Collector.A = 4;
            s.Solar_Collector.User_orientation = 3;
            s.Solar_Collector.User_tilt = 45;
            s.Solar_Collector.Solar_Collector_loop.Type_a1_a2 = 2;
            s.Solar_Collector.Solar_Collector_loop.Calculate_N_loop = true;
            s.Solar_Collector.Solar_Collector_loop.Ust_hx = 100;
            s.Solar_auxiliary.System_aux = 1;
            s.Solar_auxiliary.i_Qpar = new double[] { 50, 100 };
            // The tank is added after method and Mode are set, because the tank test shows that a
            // new tank takes its Mode from them.
            s.Add_tank("T1");
            s.Solar_Tanks[0].Vnom = 300;
            // Method A takes the tank's loss coefficient from the user.
            s.Solar_Tanks[0].Userdata_Ust = method == 0;
            s.Solar_Tanks[0].i_Ust = 3;
            return s;
        }

        private static double Sum(double[] values)
        {
            return values.Sum();
        }

        // Job 22: method A for each system type.
        [Fact]
        public void Method_A_spreads_the_yearly_solar_share_over_the_months()
        {
            // Solar-only system with method 0 and mode 1, with the solar fraction falling from 0.6
            // at a need of 1000 to 0.4 at a need of 4000.
            Solar_only only = System<Solar_only>(0, 1);
            only.fsol_n = new[] { 0.6, 0.4 };
            only.Method_A();
            Assert.Equal(2543, only.i_QW_sol_use_an);
            // The yearly need of 2543 lies 1543 above the first point. The fraction is 0.6 - 0.2 *
            // 1543 / 3000 ≈ 0.497, and the yearly contribution is 2543 times that.
            double fsol = 0.6 - 0.2 / 3000 * (2543 - 1000);
            Assert.Equal(2543 * fsol, only.o_QW_sol_an, 6);
            // The monthly split needs to add back up to the yearly figure only within 1 percent.
            Assert.InRange(Sum(only.o_QW_sol_m), 0.99 * only.o_QW_sol_an, 1.01 * only.o_QW_sol_an);
            // Month index 6 must get more than month index 0.
            Assert.True(only.o_QW_sol_m[6] > only.o_QW_sol_m[0]);
            Assert.True(only.o_Qsol_ls > 0);
            // The auxiliary figure is interpolated the same way between i_Qpar values 50 and 100:
            // 50 + 50 * 1543 / 3000 ≈ 75.7.
            Assert.Equal(50 + 50.0 / 3000 * 1543, only.Solar_auxiliary.o_Wsol_aux_an, 6);

            Solar_Preheat preheat = System<Solar_Preheat>(0, 1);
            preheat.fsol_n = new[] { 0.6, 0.4 };
            preheat.Pipe = 1;
            preheat.Method_A();
            Assert.InRange(Sum(preheat.o_QW_sol_m), 0.99 * preheat.o_QW_sol_an, 1.01 * preheat.o_QW_sol_an);
            // With Pipe = 1, each month's backup distribution loss is 5 percent of that month's
            // solar contribution.
            for (int i = 0; i < 12; i++)
                Assert.Equal(0.05 * preheat.o_QW_sol_m[i], preheat.o_Qbu_dis_ls_m[i], 6);
            // Only the preheat system counts the backup distribution losses.
            Assert.Equal(only.o_Qsol_ls + Sum(preheat.o_Qbu_dis_ls_m), preheat.o_Qsol_ls, 6);

            Solar_plus plus = System<Solar_plus>(0, 1);
            // For the solar-plus system, method A subtracts an interpolated backup figure from a
            // given yearly solar figure instead of using fsol_n.
            plus.Qsol_id_an = 1500;
            plus.Qbu_sol_int_n = new double[] { 100, 400 };
            plus.Method_A();
            // The need is multiplied by 3.6 before interpolating between 100 and 400: 2543 * 3.6 =
            // 9154.8, so qbu = 100 + 0.1 * 8154.8 ≈ 915.5.
            double qbu = 100 + 300.0 / 3000 * (2543 * 3.6 - 1000);
            Assert.Equal(1500 - qbu, plus.o_QW_sol_an, 6);
            Assert.InRange(Sum(plus.o_QW_sol_m), 0.99 * plus.o_QW_sol_an, 1.01 * plus.o_QW_sol_an);
        }

        // Job 23: method B with heating and hot water, and the backup heater figures.
        [Fact]
        public void Method_B_gives_monthly_contributions_and_backup_figures()
        {
            Solar_only s = System<Solar_only>(1, 2);
            // Mode 2 on both the system and the tank gives a tank that serves heating as well as
            // hot water.
            s.Solar_Tanks[0].Mode = 2;
            s.i_QH_sol_use_m = new double[] { 900, 800, 600, 400, 200, 0, 0, 0, 150, 400, 700, 900 };
            s.i_Wbu_nom_m = Enumerable.Repeat(100.0, 12).ToArray();
            s.o_Qbu_ls_nom = Enumerable.Repeat(10.0, 12).ToArray();
            s.Method_B();
            for (int i = 0; i < 12; i++)
            {
                // Each month's hot water and heating contributions must stay between zero and that
                // month's need.
                Assert.InRange(s.o_QW_sol_m[i], 0, s.i_Qw_sol_use_m[i]);
                Assert.InRange(s.o_QH_sol_m[i], 0, s.i_QH_sol_use_m[i]);
                double fsol = (s.o_QW_sol_m[i] + s.o_QH_sol_m[i]) / (s.i_Qw_sol_use_m[i] + s.i_QH_sol_use_m[i]);
                // The backup heater input is the nominal 100 times the share not covered by solar
                // in that month.
                Assert.Equal(100 * (1 - fsol), s.o_Wbu_aux_m[i], 6);
                // Backup losses keep their nominal 10 while the monthly solar fraction is below
                // 0.8. At 0.8 or more they scale with 1 - fsol.
                Assert.Equal(fsol < 0.8 ? 10 : 10 * (1 - fsol), s.o_Qbu_ls_nom[i], 6);
            }
            Assert.True(Sum(s.o_QW_sol_m) > 0);
            Assert.True(s.o_QH_sol_m[0] > 0);
            // Month index 6 has no heating need, so it has no heating contribution either.
            Assert.Equal(0, s.o_QH_sol_m[6]);
            Assert.True(s.o_Wbu_aux_m.Any(w => w > 0 && w < 100));
            // The yearly auxiliary figure grows with the collector area of 4: 2000 * (25 + 2 * 4)
            // / 1000 = 66.
            Assert.Equal(2000 * (25 + 2 * 4) / 1000.0, s.Solar_auxiliary.o_Wsol_aux_an, 6);

            // A month with neither heating nor hot water need gives no area to heating.
            Solar_only none = System<Solar_only>(1, 2);
            none.Solar_Tanks[0].Mode = 2;
            // With no hot water use and no heating need in month index 6, that month has nothing
            // to share the area over.
            none.water_day_use = 0;
            none.i_QH_sol_use_m = new double[] { 900, 800, 600, 400, 200, 0, 0, 0, 150, 400, 700, 900 };
            none.Method_B();
            // Row 0 of A_PHW gets none of the area in that month, and row 1 keeps the full 4.
            Assert.Equal(0, none.Solar_Collector.A_PHW[0, 6]);
            Assert.Equal(4, none.Solar_Collector.A_PHW[1, 6]);
        }

        /// <summary>
        /// The node is written to a real file and parsed back, so the test covers the file format
        /// and not only the in-memory node.
        /// </summary>
        private static CX_node SavedAndRead(CX_node node, string file)
        {
            CX_doc doc = new CX_doc();
            doc.node = node;
            doc.save(file);
            CX_doc read = new CX_doc();
            read.ReadXml(file);
            return read.node;
        }

        // Job 24: a system saved and loaded in A and B form gives the same results.
        [Fact]
        public void Systems_saved_as_XML_load_back_with_the_same_results()
        {
            Solar_Preheat a = System<Solar_Preheat>(0, 1);
            a.fsol_n = new[] { 0.7, 0.5 };
            a.Pipe = 1;
            // Position is set to 1 so the later append test can see it survive the round trip.
            a.Solar_Tanks[0].Position = 1;
            Solar_Preheat aLoaded = new Solar_Preheat();
            CX_node savedA = SavedAndRead(a.A_ToXml(), Path.Combine(folder, "a.xml"));
            aLoaded.A_FromXML(savedA);
            // The A form root is named after the system kind.
            Assert.Equal("SOLAR_PREHEAT", aLoaded.Node.Name);
            a.Method_A();
            aLoaded.Method_A();
            // Arrays are compared for exact equality, so the reloaded inputs must give the same
            // doubles, not just close ones.
            Assert.Equal(a.o_QW_sol_m, aLoaded.o_QW_sol_m);
            Assert.Equal(a.o_Qsol_ls, aLoaded.o_Qsol_ls, 9);
            Assert.Equal(a.o_Qsol_ls_rbl, aLoaded.o_Qsol_ls_rbl, 9);

            Solar_plus b = System<Solar_plus>(1, 2);
            b.Pipe = 1;
            b.i_QH_sol_use_m = new double[] { 900, 800, 600, 400, 200, 0, 0, 0, 150, 400, 700, 900 };
            b.Solar_Tanks[0].Userdata_Ust = true;
            b.Solar_Tanks[0].i_Ust = 5;
            // The user loss coefficient and a non-default backup share mode are set before saving,
            // so the B form must carry them.
            b.Solar_Tanks[0].Mode_faux = 2;
            Solar_plus bLoaded = new Solar_plus();
            CX_node savedB = SavedAndRead(b.B_ToXml(), Path.Combine(folder, "b.xml"));
            bLoaded.B_FromXML(savedB);
            Assert.True(bLoaded.Solar_Tanks[0].Userdata_Ust);
            b.Method_B();
            bLoaded.Method_B();
            Assert.Equal(b.o_QW_sol_m, bLoaded.o_QW_sol_m);
            Assert.Equal(b.o_QH_sol_m, bLoaded.o_QH_sol_m);
            Assert.Equal(b.o_Qsol_ls, bLoaded.o_Qsol_ls, 9);
            Assert.Equal(5, bLoaded.Solar_Tanks[0].i_Ust);

            // Loaded into a system that has a tank already, the saved tank comes after it.
            Solar_Preheat aMore = new Solar_Preheat();
            aMore.Add_tank("Cave");
            aMore.A_FromXML(savedA);
            // The tank that existed before loading keeps Position 0. The loaded one is appended
            // with the Position 1 it was saved with.
            Assert.Equal(0, aMore.Solar_Tanks[0].Position);
            Assert.Equal(1, aMore.Solar_Tanks[1].Position);
            Solar_plus bMore = new Solar_plus();
            bMore.Add_tank("Cave");
            bMore.B_FromXML(savedB);
            // In B form the existing tank stays first, and the loaded tank with its i_Ust of 5
            // comes second.
            Assert.Equal("Cave", bMore.Solar_Tanks[0].Name);
            Assert.Equal(5, bMore.Solar_Tanks[1].i_Ust);
        }

        // Job 25: tanks added by kind, found by name and index, removed.
        [Fact]
        public void Tanks_are_added_by_kind_found_and_removed()
        {
            Solar_plus plus = new Solar_plus();
            plus.method = 1;
            plus.Mode = 2;
            // With method 1 and Mode 2, the new tank gets Mode 2 and holds its backup heater
            // inside.
            plus.Add_tank("Cave");
            plus.method = 0;
            // After switching to method 0, the next tank gets Mode 1.
            plus.Add_tank("Grenier");
            Assert.Equal(2, plus.Solar_Tanks.Count);
            // Lookup by name ignores case: "cave", "Cave" and "GRENIER" all find their tanks.
            Assert.Equal(2, plus.Solar_Tanks["cave"].Mode);
            Assert.True(plus.Solar_Tanks["Cave"].backup_heat_inside);
            Assert.Equal(1, plus.Solar_Tanks["GRENIER"].Mode);
            // GetByName returns the index, not the tank.
            Assert.Equal(1, plus.Solar_Tanks.GetByName("Grenier"));
            Assert.Same(plus.Solar_Tanks[1], plus.Solar_Tanks["Grenier"]);
            // An unknown name returns null rather than throwing.
            Assert.Null(plus.Solar_Tanks["Garage"]);
            // Removing index 5 out of two tanks leaves the list as it was. Only the removal of
            // index 0 shifts "Grenier" to the front.
            plus.Solar_Tanks.Remove(5);
            plus.Solar_Tanks.Remove(0);
            Assert.Equal("Grenier", plus.Solar_Tanks[0].Name);

            Solar_Preheat preheat = new Solar_Preheat();
            preheat.method = 1;
            // A preheat system with method 1 still makes a Mode 1 tank without the backup heater
            // inside.
            preheat.Add_tank("Ballon");
            Assert.Equal(1, preheat.Solar_Tanks["ballon"].Mode);
            Assert.False(preheat.Solar_Tanks["ballon"].backup_heat_inside);
            preheat.method = 5;
            // With method 5 no tank is added, so the count stays at 1.
            preheat.Add_tank("Autre");
            Assert.Equal(1, preheat.Solar_Tanks.Count);
        }

        [Fact]
        public void Heating_season_wraps_the_year_end()
        {
            Solar_Climat climat = new Solar_Climat();
            climat.i_Heating_season = new[] { 9, 4 };
            climat.Season_Optional = true;
            // Detect_Heat_Season reads the Month set just before it, so each month's value is set
            // and then queried in order.
            bool[] season = Enumerable.Range(0, 12).Select(m => { climat.Month = m; return climat.Detect_Heat_Season(); }).ToArray();
            // With the season from 9 to 4, months 0 to 4 and 9 to 11 count as heating months.
            Assert.Equal(new[] { true, true, true, true, true, false, false, false, false, true, true, true }, season);
            climat.Season_Optional = false;
            // With Season_Optional off, detection is false even for a month inside the season,
            // here month 11 left over from the loop.
            Assert.False(climat.Detect_Heat_Season());
            climat.Season_Optional = true;
            // A season within the year runs from its start to its end month.
            climat.i_Heating_season = new[] { 3, 5 };
            season = Enumerable.Range(0, 12).Select(m => { climat.Month = m; return climat.Detect_Heat_Season(); }).ToArray();
            Assert.Equal(new[] { false, false, false, true, true, true, false, false, false, false, false, false }, season);
            // Tan is 8760, which is 365 days times 24 hours.
            Assert.Equal(8760, climat.Tan);
        }

        [Fact]
        public void Orientation_and_incidence_codes_correct_the_irradiation()
        {
            double[] im = Enumerable.Repeat(100.0, 12).ToArray();
            // Each case builds a fresh collector on a flat irradiation of 100, so the January
            // value returned is the correction factor times 100.
            Func<int, int, double> corrected = (orientation, incidence) =>
            {
                Solar_Collector c = new Solar_Collector();
                Solar_Climat climat = new Solar_Climat();
                climat.U_Im = im;
                c.AB_init(climat);
                c.Orientation = orientation;
                c.incidence = incidence;
                return c.Im(0);
            };
            // The pairs give these factors: (0,0) 0.94, (1,1) 0.80, (0,2) 0.97, (0,3) 1. Pair
            // (2,3) and incidence 7 give zero.
            Assert.Equal(94, corrected(0, 0), 9);
            Assert.Equal(80, corrected(1, 1), 9);
            Assert.Equal(97, corrected(0, 2), 9);
            Assert.Equal(100, corrected(0, 3), 9);
            Assert.Equal(0, corrected(2, 3));
            Assert.Equal(0, corrected(0, 7));

            // Well oriented only from orientation 2 to 4, with a tilt from latitude - 20 to latitude + 5 and no obstacle.
            Solar_only s = System<Solar_only>(0, 1);
            // Orientation 3, tilt 45 at latitude 45 and no obstacle falls within the good range,
            // so Orientation becomes 0.
            s.m_AB_Init();
            Assert.Equal(0, s.Solar_Collector.Orientation);
            // A tilt of 51 exceeds 45 + 5, so Orientation becomes 1.
            s.Solar_Collector.User_tilt = 51;
            s.m_AB_Init();
            Assert.Equal(1, s.Solar_Collector.Orientation);
            // A tilt of 25 is exactly 45 - 20, inside the range, so here only the obstacle makes
            // Orientation 1.
            s.Solar_Collector.User_tilt = 25;
            s.Solar_Collector.User_obstacle = true;
            s.m_AB_Init();
            Assert.Equal(1, s.Solar_Collector.Orientation);
            s.Solar_Collector.User_obstacle = false;
            // Orientation 5 is outside 2 to 4, so Orientation is 1 even with a good tilt and no
            // obstacle.
            s.Solar_Collector.User_orientation = 5;
            s.m_AB_Init();
            Assert.Equal(1, s.Solar_Collector.Orientation);
        }

        [Fact]
        public void Faux_modes_set_the_backup_share_of_a_combined_tank()
        {
            Solar_Tank tank = new Solar_Tank();
            tank.Mode = 2;
            tank.Vnom = 200;
            tank.Vbu = 100;
            tank.x = 1;
            tank.faux = 0.25;
            // Mode_faux 0 keeps the given faux of 0.25. Modes 1 to 3 replace it with 0.35, 0.5 and
            // 0.66.
            double[] expected = { 0.25, 0.35, 0.5, 0.66 };
            for (int mode = 0; mode < 4; mode++)
            {
                tank.Mode_faux = mode;
                tank.B_Pre_calculate_X();
                Assert.Equal(expected[mode], tank.faux, 9);
                // The solar volume is the rest of the nominal 200: for example mode 2 gives 200 *
                // (1 - 0.5) = 100.
                Assert.Equal(200 * (1 - expected[mode]), tank.O_Vsol, 9);
            }
            tank.Mode_faux = 1;
            // With x = 5, mode 1 gives a faux of 0.
            tank.x = 5;
            tank.B_Pre_calculate_X();
            Assert.Equal(0, tank.faux);
            tank.Mode = 1;
            // A Mode 1 tank gives the whole nominal 200 to solar.
            tank.B_Pre_calculate_X();
            Assert.Equal(200, tank.O_Vsol);
        }

        [Fact]
        public void Monthly_contributions_are_clamped()
        {
            // A large collector on a small need: method B keeps each month within its need.
            Solar_only b = System<Solar_only>(1, 1);
            // Area 40 with 20 units of daily use makes the collector far larger than the need, so
            // some months would go past it unless clamped.
            b.Solar_Collector.A = 40;
            b.water_day_use = 20;
            b.Method_B();
            // At least one month must be exactly at its need, which shows the clamp was reached
            // rather than just not exceeded.
            Assert.Contains(b.o_QW_sol_m.Select((q, i) => q == b.i_Qw_sol_use_m[i]), x => x);
            Assert.All(b.o_QW_sol_m.Select((q, i) => q <= b.i_Qw_sol_use_m[i]), Assert.True);

            // A solar fraction above 1 in method A: no month goes past the yearly need, none below 0.
            Solar_only a = System<Solar_only>(0, 1);
            // A fraction of 30 makes the yearly contribution far above the need. At least one
            // month must then equal the whole yearly need.
            a.fsol_n = new[] { 30.0, 30.0 };
            a.Qd_n = new double[] { 1000, 2000 };
            a.Method_A();
            Assert.Contains(a.o_QW_sol_m, q => q == a.i_QW_sol_use_an);
            Solar_only negative = System<Solar_only>(0, 1);
            // A negative fraction must give zero in every month, never a negative contribution.
            negative.fsol_n = new[] { -1.0, -1.0 };
            negative.Qd_n = new double[] { 1000, 2000 };
            negative.Method_A();
            Assert.All(negative.o_QW_sol_m, q => Assert.Equal(0, q));
        }

        [Fact]
        public void Recoverable_losses_follow_the_tank_position()
        {
            Solar_Climat climat = new Solar_Climat();
            climat.Te_avg = Enumerable.Repeat(10.0, 12).ToArray();
            climat.Season_Optional = true;
            climat.i_Heating_season = new[] { 9, 4 };
            double[] use = Enumerable.Repeat(100.0, 12).ToArray();
            double[] sol = Enumerable.Repeat(50.0, 12).ToArray();
            double[][] recoverable = new double[3][];
            double[][] lost = new double[3][];
            double[][] losses = new double[3][];
            for (int position = 0; position < 3; position++)
            {
                Solar_Tank tank = new Solar_Tank();
                tank.Mode = 1;
                tank.Position = position;
                tank.Userdata_Ust = true;
                tank.i_Ust = 2;
                // Losses are computed before the recoverable split, and the asserts compare the
                // split against these losses.
                tank.AB_perform_Storage_tank_losses_monthly(sol, use, sol, use, climat);
                tank.AB_perform_Recoverable_part_of_solar_thermal_monthly(climat);
                losses[position] = tank.o_Qw_sol_st_ls_m;
                recoverable[position] = tank.o_QH_sol_ls_rbl_m;
                lost[position] = tank.o_QH_sol_ls_nrbl_m;
            }
            // Heated space at 20, unheated at the outdoor 10, outside wall halfway: 15.
            Assert.Equal(2 * (60 - 20) * 0.5 * 744 / 1000, losses[0][0], 9);
            Assert.Equal(2 * (60 - 10) * 0.5 * 744 / 1000, losses[1][0], 9);
            Assert.Equal(2 * (60 - 15) * 0.5 * 744 / 1000, losses[2][0], 9);
            // In season (January): all, half or none recoverable.
            Assert.Equal(losses[0][0], recoverable[0][0]);
            Assert.Equal(0.5 * losses[1][0], recoverable[1][0]);
            Assert.Equal(0.5 * losses[1][0], lost[1][0]);
            Assert.Equal(0, recoverable[2][0]);
            Assert.Equal(losses[2][0], lost[2][0]);
            // Out of season (July): nothing recoverable.
            Assert.Equal(0, recoverable[0][6]);
            Assert.Equal(losses[0][6], lost[0][6]);
        }
    }
}
