/*
 * Validates text typed into WinForms text boxes and reports the outcome through an ErrorProvider
 * and a CancelEventArgs. The rule table, annotation and plot parameter checks pass the typed text
 * to a DataInterface lookup. That lookup reads the import or export storage setting, chosen by
 * ConvertDirection. The text is accepted only when the lookup hands back the same string. The
 * numeric checks parse the text and test it against inclusive bounds, and the real-number checks
 * may rewrite the box text with a format mask.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Talnonex.RegistryKit;
using Talnonex.ConversionUtility.DataTypes;

namespace Talnonex.AccuMarkUtils
{
    /// <summary>
    /// Holds only static methods, and no state is kept between calls.
    /// </summary>
    public class FormValidator
    {
        /// <summary>
        /// With mustBeOKValue false, a bad name shows the error icon but leaves e.Cancel false, so
        /// focus can still move on; with true the event is cancelled.
        /// </summary>
        public static bool ValidateRuleTableInput(TextBox validatedTextBox, ErrorProvider errorProvider, CancelEventArgs e, bool mustBeOKValue, ConvertDirection convertDirection, bool EmptyValueEnabled)
        {
            // With EmptyValueEnabled, a null or empty box is accepted at once and never looked up;
            // without it, empty text goes to the lookup like any other value.
            if (EmptyValueEnabled && ((validatedTextBox.Text == null) || (validatedTextBox.Text == String.Empty)))
            {
                errorProvider.SetError(validatedTextBox, String.Empty);
                return true;
            }
            string verifiedItem;
            // Import reads from DCUImportStorage, and any other direction reads from
            // DCUExportStorage.
            if (convertDirection == ConvertDirection.Import)
                verifiedItem = DataInterface.GetDefaultRuleTable(DCURegistryItems.DCUImportStorage, validatedTextBox.Text);
            else
                verifiedItem = DataInterface.GetDefaultRuleTable(DCURegistryItems.DCUExportStorage, validatedTextBox.Text);

            // The match is an exact, case-sensitive string comparison, so a lookup that returns a
            // differently cased or different name makes the input fail.
            if (verifiedItem == validatedTextBox.Text)
            {
                errorProvider.SetError(validatedTextBox, String.Empty);
                return true;
            }
            else
            {
                // If there was a problem, puke.
                errorProvider.SetError(validatedTextBox, Talnonex.Properties.Resources.WrongRuleName);
                // On success e.Cancel is left as it was, so this method never clears a cancel set
                // earlier by another handler.
                e.Cancel = mustBeOKValue;
                return false;
            }
        }

        public static bool ValidateAnnotationInput(TextBox validatedTextBox, string DefaultValue, ErrorProvider errorProvider, CancelEventArgs e, bool mustBeOKValue, ConvertDirection convertDirection, bool EmptyValueEnabled)
        {
            if (EmptyValueEnabled && ((validatedTextBox.Text == null) || (validatedTextBox.Text == String.Empty)))
            {
                errorProvider.SetError(validatedTextBox, String.Empty);
                return true;
            }
            string verifiedItem;
            if (convertDirection == ConvertDirection.Import)
                verifiedItem = DataInterface.GetDefaultAnnotation(DCURegistryItems.DCUImportStorage, validatedTextBox.Text);
            else
                verifiedItem = DataInterface.GetDefaultAnnotation(DCURegistryItems.DCUExportStorage, validatedTextBox.Text);

            // DefaultValue passes even when the lookup returns something else; e.g. with
            // DefaultValue "NONE" and text "NONE" the box is accepted whatever the lookup gives.
            if ((verifiedItem == validatedTextBox.Text) || (validatedTextBox.Text == DefaultValue))
            {
                errorProvider.SetError(validatedTextBox, String.Empty);
                return true;
            }
            else
            {
                // If there was a problem, puke.
                errorProvider.SetError(validatedTextBox, Talnonex.Properties.Resources.WrongAnnotation);
                e.Cancel = mustBeOKValue;
                return false;
            }
        }

        /// <summary>
        /// Unlike the other two lookup checks, there is no empty-text shortcut here, so empty text
        /// always goes to the lookup.
        /// </summary>
        public static bool ValidatePlotParameterInput(TextBox validatedTextBox, ErrorProvider errorProvider, CancelEventArgs e, bool mustBeOKValue, ConvertDirection convertDirection, PlotParameter plotParameter)
        {
            string verifiedItem;
            // Direction picks the storage setting and plotParameter picks the lookup; any
            // PlotParameter other than Piece uses the marker lookup.
            if (convertDirection == ConvertDirection.Import)
                if (plotParameter == PlotParameter.Piece)
                    verifiedItem = DataInterface.GetDefaultPiecePlotParam(DCURegistryItems.DCUImportStorage, validatedTextBox.Text);
                else
                    verifiedItem = DataInterface.GetDefaultMarkerPlotParam(DCURegistryItems.DCUImportStorage, validatedTextBox.Text);
            else
                if (plotParameter == PlotParameter.Piece)
                    verifiedItem = DataInterface.GetDefaultPiecePlotParam(DCURegistryItems.DCUExportStorage, validatedTextBox.Text);
                else
                    verifiedItem = DataInterface.GetDefaultMarkerPlotParam(DCURegistryItems.DCUExportStorage, validatedTextBox.Text);

            if (verifiedItem == validatedTextBox.Text)
            {
                errorProvider.SetError(validatedTextBox, String.Empty);
                return true;
            }
            else
            {
                // If there was a problem, puke.
                errorProvider.SetError(validatedTextBox, Talnonex.Properties.Resources.WrongPiecePlotParameter);
                e.Cancel = mustBeOKValue;
                return false;
            }
        }

        /// <summary>
        /// The text is parsed as Int32; input beyond its range throws OverflowException and gets the
        /// range message.
        /// </summary>
        public static bool ValidateFormIntegerNumberInput(TextBox validatedTextBox, int min, int max, ErrorProvider errorProvider, CancelEventArgs e, bool EmptyValueEnabled)
        {
            bool ret = false;
            if (EmptyValueEnabled && ((validatedTextBox.Text == null) || (validatedTextBox.Text == String.Empty)))
            {
                errorProvider.SetError(validatedTextBox, String.Empty);
                return true;
            }
            // Out-of-range and overflowing input share one message built from min and max; e.g.
            // with min 1 and max 10, both "0" and "99999999999" get the range text filled with 1
            // and 10, while "abc" gets the integer message.
            try
            {
                int val = Int32.Parse(validatedTextBox.Text);
                // Both bounds are inclusive, so min 1 and max 10 accept both 1 and 10.
                if (val >= min && val <= max)
                {
                    errorProvider.SetError(validatedTextBox, String.Empty);
                    ret = true;
                }
                else
                {
                    // Cancel the event so the text is corrected by the user.
                    String s = String.Format(Talnonex.Properties.Resources.StartNumberValue, min, max);
                    errorProvider.SetError(validatedTextBox, s);
                    // Unlike the lookup checks, every failure here cancels the event.
                    e.Cancel = true;
                }
            }
            //Catch Format exception if it is thrown
            catch (FormatException)
            {
                // Cancel the event so the text is corrected by the user.
                errorProvider.SetError(validatedTextBox, Talnonex.Properties.Resources.IntegerNumber);
                e.Cancel = true;
            }
            //Catch Overflow Exception if it is thrown
            catch (OverflowException)
            {
                // Cancel the event so the text is corrected by the user.
                String s = String.Format(Talnonex.Properties.Resources.StartNumberValue, min, max);
                errorProvider.SetError(validatedTextBox, s);
                e.Cancel = true;
            }
            return ret;
        }

        public static bool ValidateFormRealNumberInput(TextBox validatedTextBox, string formatMask, ErrorProvider errorProvider, CancelEventArgs e)
        {
            bool ret = false;
            try
            {
                // The parsed value is discarded; the call only makes non-numeric text throw
                // FormatException before the box is reformatted.
                double.Parse(validatedTextBox.Text);
                if (!string.IsNullOrEmpty(formatMask))
                    validatedTextBox.Text = string.Format(formatMask , Convert.ToDouble(validatedTextBox.Text));
                errorProvider.SetError(validatedTextBox, String.Empty);
                ret = true;
            }
            //Catch Format exception if it is thrown
            catch (FormatException)
            {
                // Cancel the event so the text is corrected by the user.
                errorProvider.SetError(validatedTextBox, Talnonex.Properties.Resources.DoubleNumber);
                e.Cancel = true;
            }
            return ret;
        }

        public static bool ValidateFormRealNumberInput(TextBox validatedTextBox, string formatMask, double min, double max, ErrorProvider errorProvider, CancelEventArgs e)
        {
            bool ret = false;
            try
            {
                // The range test comes first here, so out-of-range text is left unformatted and
                // only in-range values are rewritten through the mask.
                double val = double.Parse(validatedTextBox.Text);
                if (val >= min && val <= max)
                {
                    if (!string.IsNullOrEmpty(formatMask))
                        validatedTextBox.Text = string.Format(formatMask, Convert.ToDouble(validatedTextBox.Text));
                    errorProvider.SetError(validatedTextBox, String.Empty);
                    ret = true;
                }
                else
                {
                    // Cancel the event so the text is corrected by the user.
                    String s = String.Format(Talnonex.Properties.Resources.StartNumberValue, min, max);
                    errorProvider.SetError(validatedTextBox, s);
                    e.Cancel = true;
                }
            }
            //Catch Format exception if it is thrown
            catch (FormatException)
            {
                // Cancel the event so the text is corrected by the user.
                errorProvider.SetError(validatedTextBox, Talnonex.Properties.Resources.DoubleNumber);
                e.Cancel = true;
            }
            return ret;
        }
    }
}
