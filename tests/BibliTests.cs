/*
 * These xUnit checks cover the Bibli helpers: typed-text checks and conversion in CS_Convert, key
 * filtering by CS_Control.Ctr_double on a WinForms TextBox, tab-separated export of a
 * DataGridView, slash-separated arrays in Matrix, sample statistics in Statistique and clock-time
 * conversion in Time. Each test builds its own inputs. Tests that switch the thread culture save
 * the previous one and restore it in a finally block, so later tests on the same thread still
 * parse numbers under the original separator.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Bibli;
using Xunit;

namespace Garterel.STS.Tests
{
    public class BibliTests
    {
        // Job 1: typed text checked and converted.
        [Fact]
        public void Convert_checks_and_converts_typed_text()
        {
            // Leading zeros are accepted. A decimal comma, as in 12,5, passes both the real-number
            // check and the conversion, and so does a missing integer part, as in .25.
            Assert.True(CS_Convert.isEntier("0042"));
            Assert.True(CS_Convert.isReel("12,5"));
            Assert.True(CS_Convert.isHeure("7:05:30"));
            Assert.True(CS_Convert.stringtotime("23:59:59"));
            Assert.Equal(12.5, CS_Convert.stringtodouble("12,5"));
            Assert.Equal(0.25, CS_Convert.stringtodouble(".25"));
            Assert.Equal(3.0, CS_Convert.stringtodouble("3"));
        }

        [Fact]
        public void Convert_rules_on_signs_separators_and_ranges()
        {
            // A minus sign, a second point, empty text and exponent notation are all refused, and
            // unparsable text such as douze converts to 0 rather than throwing.
            Assert.False(CS_Convert.isEntier("-4"));
            Assert.False(CS_Convert.isReel("1.2.3"));
            Assert.False(CS_Convert.isReel(""));
            Assert.False(CS_Convert.isReel("1e3"));
            Assert.Equal(0.0, CS_Convert.stringtodouble("douze"));
            Assert.Equal(5.0, CS_Convert.stringtodouble("5."));
            Assert.Equal(0.0, CS_Convert.stringtodouble("."));
            // The time check needs three colon-separated parts made of digits, so two parts, an
            // empty part or a letter all fail.
            Assert.False(CS_Convert.isHeure("12:30"));
            Assert.False(CS_Convert.isHeure("12::30"));
            Assert.False(CS_Convert.isHeure("1a:00:00"));
            // The form passes, the range is left to the date parser.
            Assert.True(CS_Convert.isHeure("25:00:00"));
            Assert.False(CS_Convert.stringtotime("25:00:00"));
        }

        [Fact]
        public void Virgulepoint_follows_the_culture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                // virgulepoint rewrites the separator to the current culture's: a point under the
                // invariant culture and a comma under fr-FR.
                Assert.Equal("2.5", CS_Convert.virgulepoint("2,5"));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                Assert.Equal("2,5", CS_Convert.virgulepoint("2.5"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        /// <summary>
        /// Sends one key press through Ctr_double and reports whether the handler marked it
        /// handled, which is how a refused key shows.
        /// </summary>
        private static bool Refused(TextBox box, char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            CS_Control.Ctr_double(e, box);
            return e.Handled;
        }

        // Job 2: a TextBox takes only a signed decimal number.
        [Fact]
        public void Ctr_double_lets_through_a_signed_decimal_number()
        {
            TextBox box = new TextBox();
            box.Text = "12";
            Assert.False(Refused(box, '7'));
            Assert.False(Refused(box, '.'));
            // Character 8 is backspace, which stays allowed. The comma is refused even though the
            // converters accept it.
            Assert.False(Refused(box, (char)8));
            Assert.True(Refused(box, 'a'));
            Assert.True(Refused(box, ','));
        }

        [Fact]
        public void Ctr_double_refuses_a_second_point_or_minus_and_puts_the_minus_first()
        {
            TextBox box = new TextBox();
            box.Text = "3.5";
            Assert.True(Refused(box, '.'));
            // With the caret after the last character, a minus is still accepted and the caret
            // moves to 0. Once the text starts with a minus, a second one is refused.
            box.SelectionStart = 3;
            Assert.False(Refused(box, '-'));
            Assert.Equal(0, box.SelectionStart);
            box.Text = "-3.5";
            Assert.True(Refused(box, '-'));
        }

        // Job 3: a grid copied as tab-separated text.
        [Fact]
        public void DataGridToXLS_copies_headers_and_rows()
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("nom", " Nom ");
            grid.Columns.Add("age", "Age");
            grid.Rows.Add("Zoe ", 7);
            grid.Rows.Add("Al", 40);
            // Headers and values are trimmed, each value is followed by a tab, and every row,
            // header row included, ends with a newline. AllowUserToAddRows is off so no empty
            // new-row line is exported.
            Assert.Equal("Nom\tAge\t\nZoe\t7\t\nAl\t40\t\n", Datagrid_to_Excel.DataGridToXLS(grid));
        }

        // Job 4: number arrays as "a/b/c" text and back.
        [Fact]
        public void Matrix_turns_arrays_into_text_and_back()
        {
            string text = Matrix.TDoubletoString(new[] { 1.5, -2, 30 });
            Assert.Equal("1.5/-2/30", text);
            Assert.Equal(new[] { 1.5, -2, 30 }, Matrix.StringtoTDouble(text));
            Assert.Equal(new[] { 4.0, 5.0 }, Matrix.TstringtoTdouble(new[] { "4", "5" }));
            // An empty array gives empty text.
            Assert.Equal("", Matrix.TDoubletoString(new double[0]));

            // The text is the same under a decimal comma, and reads back the same.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                Assert.Equal(new[] { 1.5, -2, 30 }, Matrix.StringtoTDouble(Matrix.TDoubletoString(new[] { 1.5, -2, 30 })));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        // Job 5: a sample described.
        [Fact]
        public void Statistique_describes_a_sample()
        {
            // Worked numbers: 40 over 8 values gives a mean of 5. The squared deviations add to
            // 9+1+1+1+0+0+4+16 = 32, divided by n - 1 = 7 for the standard deviation.
            Statistique s = new Statistique(new[] { 2.0, 4, 4, 4, 5, 5, 7, 9 });
            Assert.Equal(8, s.nb);
            Assert.Equal(5.0, s.Moyenne);
            Assert.Equal(40.0, s.valeur_Somme);
            Assert.Equal(9.0, s.valeur_max);
            Assert.Equal(2.0, s.valeur_min);
            Assert.Equal(Math.Sqrt(32.0 / 7), s.Ecart_Type, 10);
            // The percentiles are the mean plus or minus fixed multiples of the standard
            // deviation: 1.96 for P2_5 and 0.67 for P75.
            Assert.Equal(5 - 1.96 * s.Ecart_Type, s.P2_5, 10);
            Assert.Equal(5 + 0.67 * s.Ecart_Type, s.P75, 10);
            // At the mean, the density times the count is n / (sigma * sqrt(2 pi)).
            Assert.Equal(8 / (s.Ecart_Type * Math.Sqrt(2 * Math.PI)), s.m_Loi_Normale(5), 10);
            Assert.True(s.m_Loi_Normale(3) < s.m_Loi_Normale(5));
        }

        [Fact]
        public void Statistique_buckets_weights_and_nearest_value()
        {
            Statistique s = new Statistique(new[] { 40.0, 50, 60 });
            double[] buckets = s.m_Resultat(10);
            Assert.Equal(10, buckets.Length);
            // With mean 50, bucket 5 equals five times the sum of the scaled densities at 50 and
            // 51, rounded to one decimal, and it is larger than bucket 2, which lies further from
            // the mean.
            Assert.Equal(Math.Round((s.m_Loi_Normale(50) + s.m_Loi_Normale(51)) * 5, 1), buckets[5]);
            Assert.True(buckets[5] > buckets[2]);

            // m_Pondere divides each weight by their total in place and returns the same array.
            // With a total of 8, the weights 1, 3 and 4 become 0.125, 0.375 and 0.5.
            double[] poids = { 1, 3, 4 };
            Assert.Same(poids, Statistique.m_Pondere(poids));
            Assert.Equal(new[] { 0.125, 0.375, 0.5 }, poids);

            double[] descending = { 9, 7, 5, 3 };
            // On this descending array, 6 lies equally far from 7 and 5 and gives index 2. The
            // value 1 lies below every element and gives 4, the array length, while 10 lies above
            // all of them and gives 0.
            Assert.Equal(2, Statistique.m_Nearest_value(descending, 6));
            Assert.Equal(4, Statistique.m_Nearest_value(descending, 1));
            Assert.Equal(0, Statistique.m_Nearest_value(descending, 10));
        }

        // Job 6: times between seconds and hh:mm:ss.
        [Fact]
        public void Time_converts_seconds_and_clock_text()
        {
            // 3725 seconds is 1 hour, 2 minutes and 5 seconds. Going the other way, 12:34:56 is
            // 12*3600 + 34*60 + 56 = 45296, and the date part is ignored.
            Assert.Equal("01:02:05", Time.StoH(3725));
            Assert.Equal(3725, Time.StringToS("1:2:5"));
            Assert.Equal(45296, Time.HtoS(new DateTime(2020, 5, 1, 12, 34, 56)));
            Assert.Equal("12:34:56", new Time(new DateTime(1999, 1, 1, 12, 34, 56)).ToString());
            Assert.Equal("00:00:59", new Time("0:0:59").getTime());
        }

        [Fact]
        public void Time_rules_on_malformed_text_and_a_full_day()
        {
            // Text with only two parts throws IndexOutOfRangeException and non-numeric parts throw
            // FormatException. 86400 seconds, a whole day, cannot be formatted and throws
            // FormatException.
            Assert.Throws<IndexOutOfRangeException>(() => Time.StringToS("10:20"));
            Assert.Throws<FormatException>(() => Time.StringToS("a:b:c"));
            Assert.Throws<FormatException>(() => Time.StoH(86400));
        }
    }
}
