/*
 * Checks DataHelper's static text rules with no screens: phone grouping, UPC format names, first
 * names, point-offer settings, the points-to-dollars conversion and punctuation. The constructor
 * calls AppStart.Launch before each test, since xUnit builds a new instance for every test.
 */
using alroNex.Services;
using Xunit;

namespace alroNex.Tests
{
    public class DataHelperRulesTests
    {
        public DataHelperRulesTests()
        {
            AppStart.Launch();
        }

        /// <summary>
        /// Non-digits are stripped and digits go in groups of three, three, then the rest:
        /// 15551234567 gives 155-512-3456, so an eleventh digit is dropped; 123 stays ungrouped.
        /// </summary>
        [Theory]
        [InlineData("5551234", "555-123-4")]
        [InlineData("(555) 123-4567", "555-123-4567")]
        [InlineData("15551234567", "155-512-3456")]
        [InlineData("12345", "123-45")]
        [InlineData("123", "123")]
        public void PhoneNumberFormatterGroupsDigits(string typed, string shown)
        {
            Assert.Equal(shown, DataHelper.PhoneNumberFormatter(typed));
        }

        [Fact]
        public void CheckUpcFormatAcceptsOnlyUpcA()
        {
            Assert.True(DataHelper.CheckUpcFormat("UPC_A"));
            Assert.False(DataHelper.CheckUpcFormat("EAN_13"));
            Assert.False(DataHelper.CheckUpcFormat("036000291452"));
        }

        /// <summary>
        /// The first word is title-cased with punctuation removed: "smith_, john" gives Smith;
        /// blank input gives Na, while " x" gives an empty string.
        /// </summary>
        [Theory]
        [InlineData("ANNA MARIE", "Anna")]
        [InlineData("smith_, john", "Smith")]
        [InlineData("  ", "Na")]
        [InlineData(" x", "")]
        public void GetFirstNameTakesTheFirstWord(string full, string first)
        {
            Assert.Equal(first, DataHelper.GetFirstName(full));
        }

        [Fact]
        public void PointOffersReadTheStoreSettings()
        {
            // Settings are ";"-separated name,value pairs; a name whose value is not a number
            // gives 0 from GetPointoffer, and an absent name gives "" from GetPointofferCond.
            string param2 = "MAINOFFER,offers;newcustoff,100;newcustoffcond,Do you shop here?";
            Assert.Equal(100, DataHelper.GetPointoffer(param2, "newcustoff"));
            Assert.Equal(0, DataHelper.GetPointoffer(param2, "MAINOFFER"));
            Assert.Equal("Do you shop here?", DataHelper.GetPointofferCond(param2, "newcustoffcond"));
            Assert.Equal("", DataHelper.GetPointofferCond(param2, "none"));
            Assert.Equal(0, DataHelper.GetPointoffer("broken", "broken"));
        }

        [Fact]
        public void ConvertPointsToDollarAmountUsesThePennyRate()
        {
            // 250 points at rate 5 give $0.50; a zero rate, negative points or non-numeric points
            // all give $0.00.
            Assert.Equal("$0.50", DataHelper.ConvertPointsToDollarAmount("250", 5));
            Assert.Equal("$0.00", DataHelper.ConvertPointsToDollarAmount("250", 0));
            Assert.Equal("$0.00", DataHelper.ConvertPointsToDollarAmount("-5", 5));
            Assert.Equal("$0.00", DataHelper.ConvertPointsToDollarAmount("lots", 5));
        }

        [Fact]
        public void PunctuationRules()
        {
            Assert.True(DataHelper.HasPunctuation("O'Neil"));
            Assert.True(DataHelper.HasPunctuation("Café"));
            Assert.False(DataHelper.HasPunctuation("Anna Marie 2"));
            Assert.False(DataHelper.HasPunctuation(null));
            // Non-ASCII letters count as punctuation and are dropped with it, and the trailing
            // space is trimmed: "Café, Inc. " gives "Caf Inc".
            Assert.Equal("Caf Inc", DataHelper.RemovePunctuation("Café, Inc. "));
        }
    }
}
