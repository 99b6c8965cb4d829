/*
 * Callback type with no arguments that returns a status name as a string.
 */
namespace Prironor.Plugin.TradeCmd.Model;

public delegate string OnGetStatusName();
