/*
 * Maps a RunningStatus to the localized message shown for it. The four busy statuses and the two
 * warning statuses each get a resource string; every other status or input gives null.
 */
using BelneLia.ActivationDashboard.EnergyAnalysis.Properties;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BelneLia.ActivationDashboard.EnergyAnalysis.Converters
{
    public class StatusToDisplayTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue and null both return null, so the target shows no text.
            if (value == DependencyProperty.UnsetValue)
                return null;

            // The exact type check makes values of any other type, including plain integers,
            // return null instead of being cast.
            if (value != null && value.GetType() == typeof(RunningStatus))
            {
                RunningStatus status = (RunningStatus)value;
                if (status == RunningStatus.Extracting)
                {
                    return Resources.EA_Extracting;
                }
                if (status == RunningStatus.RunningSimulation)
                {
                    return Resources.EA_RunningSimulation;
                }
                if (status == RunningStatus.LoadingAnalysis)
                {
                    return Resources.EA_LoadingAnalysis;
                }
                if (status == RunningStatus.Stopping)
                {
                    return Resources.EA_Stopping;
                }
                if (status == RunningStatus.TextWithWarning_Configuration_Changed)
                {
                    return Resources.EA_Configuration_Changed;
                }
                if (status == RunningStatus.TextWithWarning_Sim_Changed)
                {
                    return Resources.EA_Sim_Changed;
                }
            }

            // None, Done, DoneWithError, NotReady and InputIncomplete also reach here and get
            // null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
