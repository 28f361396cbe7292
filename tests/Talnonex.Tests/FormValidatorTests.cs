/*
 * Checks the numeric validators on one TextBox and ErrorProvider. Each returns whether the text
 * passes, puts its message on the box through the provider and cancels the event on failure, as
 * the tests check; the real-number check also rewrites passing text in the given format. The
 * constructor fixes the invariant culture so '.' is the decimal point and F2 gives 3.50 on any
 * machine.
 */
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Talnonex.AccuMarkUtils;
using Xunit;

namespace Talnonex.Tests
{
    public class FormValidatorTests
    {
        readonly TextBox box = new TextBox();
        readonly ErrorProvider errors = new ErrorProvider();

        public FormValidatorTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void IntegerInput()
        {
            var e = new CancelEventArgs();
            box.Text = "";
            // The last argument allows an empty box. Without it, empty text fails as not a whole
            // number.
            Assert.True(FormValidator.ValidateFormIntegerNumberInput(box, 1, 10, errors, e, true));
            Assert.False(FormValidator.ValidateFormIntegerNumberInput(box, 1, 10, errors, e, false));
            Assert.Equal("Enter a whole number.", errors.GetError(box));
            // Both calls share e, so this Cancel comes from the failing call.
            Assert.True(e.Cancel);

            box.Text = "11";
            Assert.False(FormValidator.ValidateFormIntegerNumberInput(box, 1, 10, errors, new CancelEventArgs(), false));
            Assert.Equal("Enter a number from 1 to 10.", errors.GetError(box));

            box.Text = "3000000000";
            // 3000000000 is above Int32.MaxValue, yet it fails as out of range rather than as not
            // a whole number.
            Assert.False(FormValidator.ValidateFormIntegerNumberInput(box, 1, 50000, errors, new CancelEventArgs(), false));
            Assert.Equal("Enter a number from 1 to 50000.", errors.GetError(box));

            box.Text = "40000";
            Assert.True(FormValidator.ValidateFormIntegerNumberInput(box, 1, 50000, errors, new CancelEventArgs(), false));

            box.Text = "7";
            Assert.True(FormValidator.ValidateFormIntegerNumberInput(box, 1, 10, errors, new CancelEventArgs(), false));
            // Passing clears the earlier message.
            Assert.Equal(string.Empty, errors.GetError(box));
        }

        [Fact]
        public void RealInput()
        {
            var e = new CancelEventArgs();
            box.Text = "";
            Assert.False(FormValidator.ValidateFormRealNumberInput(box, "{0:F2}", errors, e));
            Assert.Equal("Enter a number.", errors.GetError(box));
            Assert.True(e.Cancel);

            box.Text = "3.5";
            Assert.True(FormValidator.ValidateFormRealNumberInput(box, "{0:F2}", errors, new CancelEventArgs()));
            // Passing text is rewritten in the given format, here with two decimals.
            Assert.Equal("3.50", box.Text);
        }

        [Fact]
        public void RealInputInRange()
        {
            box.Text = "abc";
            // Text that is not a number gets the same message as in the check without a range.
            Assert.False(FormValidator.ValidateFormRealNumberInput(box, "{0:F2}", 0, 10, errors, new CancelEventArgs()));
            Assert.Equal("Enter a number.", errors.GetError(box));

            box.Text = "12";
            var e = new CancelEventArgs();
            Assert.False(FormValidator.ValidateFormRealNumberInput(box, "{0:F2}", 0, 10, errors, e));
            Assert.Equal("Enter a number from 0 to 10.", errors.GetError(box));
            // Failing text is left as typed; only passing text is reformatted.
            Assert.Equal("12", box.Text);
            Assert.True(e.Cancel);

            box.Text = "2.5";
            Assert.True(FormValidator.ValidateFormRealNumberInput(box, "{0:F2}", 0, 10, errors, new CancelEventArgs()));
            Assert.Equal("2.50", box.Text);
        }
    }
}
