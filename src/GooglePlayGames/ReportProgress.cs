/*
 * Delegate for reporting progress on an id as a double, with the outcome passed back through a
 * bool callback.
 */
namespace GooglePlayGames {

using System;

internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
