/*
 * Declares a delegate type that takes a KeyCommandParameter and returns a Boolean.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Common.Keys
{
    public delegate Boolean KeyCommandCallback(KeyCommandParameter parameter);
}
