/*
 * Shape of a progress report for an id, with a bool result delivered through a callback.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
