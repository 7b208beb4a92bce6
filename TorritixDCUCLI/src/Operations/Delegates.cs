using System;
using System.Collections.Generic;
using Torritix.Asimov.Update;

namespace Torritix.DCU.CLI.Operations
{
    /// <summary>
    /// Represents the method that handles a FatalError event.
    /// </summary>
    public delegate void FatalError(Exception error);

    /// <summary>
    /// Receives the update packages found by a get-updates operation.
    /// </summary>
    public delegate void GetUpdatesComplete(List<TorritixUpdatePackageInfo> updates);
    /// <summary>
    /// Receives the exception describing why getting updates was cancelled.
    /// </summary>
    public delegate void GetUpdatesCancellation(Exception getUpdatesCancel);

    /// <summary>
    /// Represents the method that will handle the ApplyUpdatesComplete event.
    /// </summary>
    public delegate void ApplyUpdatesComplete(ExtendedUpdatesApplyResult applyResult);

    /// <summary>
    /// Represents the method that will handle the ApplyUpdatesCancellation event.
    /// </summary>
    public delegate void ApplyUpdatesCancellation(Exception applyUpdatesCancel);

    /// <summary>
    /// Receives the driver restore result when the ADR operation completes.
    /// </summary>
    public delegate void ADRComplete(DriverRestoreApplyResult adrResult);
    /// <summary>
    /// Receives the exception describing the ADR cancellation.
    /// </summary>
    public delegate void ADRCancellation(Exception adrCancel);

}
