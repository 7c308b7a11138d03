/*
 * Turns three bound values (a bool flag, a bool error flag and a RunningStatus) into a
 * StatusControlDisplayMode for a multi-binding. Any busy status gives Running. For other statuses
 * the flags are checked first, and only when both are true does the status choose Reload,
 * ReloadWithError, the warning mode, CalculateOff or CalculateOn.
 */
using System;
using BelneLia.ActivationDashboard.Infrastructure.Controls;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BelneLia.ActivationDashboard.EnergyAnalysis.Converters
{
    public class StatusToDisplayModeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or wrongly sized array falls back to CalculateOn instead of throwing.
            if (values == null || values.Length != 3)
                return StatusControlDisplayMode.CalculateOn;

            // Any null or UnsetValue entry also gives CalculateOn, so the casts below only see
            // resolved values.
            if (values[0] == null || values[0] == DependencyProperty.UnsetValue ||
                values[1] == null || values[1] == DependencyProperty.UnsetValue ||
                values[2] == null || values[2] == DependencyProperty.UnsetValue)
                return StatusControlDisplayMode.CalculateOn;

            // The order is fixed as flag, error flag, status; a value of any other type makes
            // these casts throw InvalidCastException.
            var status = (bool)values[0];
            var hasErrors = (bool)values[1];
            var runningStatus = (RunningStatus)values[2];

            // Outside the four busy statuses, the flags decide first: (true, false) and (false,
            // any) both give CalculateOff, so Done with (true, false) shows CalculateOff, not
            // Reload.
            if (runningStatus != RunningStatus.LoadingAnalysis &&
                runningStatus != RunningStatus.Extracting &&
                runningStatus != RunningStatus.Stopping &&
                runningStatus != RunningStatus.RunningSimulation)
            {
                if (status && !hasErrors)
                    return StatusControlDisplayMode.CalculateOff;
                else if (!status)
                    return StatusControlDisplayMode.CalculateOff;
            }

            // Busy statuses skip these checks and match Running below.
            if (runningStatus == RunningStatus.InputIncomplete)
                return StatusControlDisplayMode.CalculateOff;

            if (runningStatus == RunningStatus.Done)
                return StatusControlDisplayMode.Reload;

            if (runningStatus == RunningStatus.DoneWithError)
                return StatusControlDisplayMode.ReloadWithError;

            if (runningStatus == RunningStatus.RunningSimulation)
                return StatusControlDisplayMode.Running;

            if (runningStatus == RunningStatus.LoadingAnalysis)
                return StatusControlDisplayMode.Running;

            if (runningStatus == RunningStatus.Extracting)
                return StatusControlDisplayMode.Running;

            if (runningStatus == RunningStatus.Stopping)
                return StatusControlDisplayMode.Running;

            if (runningStatus == RunningStatus.TextWithWarning_Configuration_Changed)
                return StatusControlDisplayMode.SimUpdatedMeteredExpectation;

            if (runningStatus == RunningStatus.TextWithWarning_Sim_Changed)
                return StatusControlDisplayMode.SimUpdatedMeteredExpectation;

            // None and NotReady end here when both flags are true.
            return StatusControlDisplayMode.CalculateOn;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
