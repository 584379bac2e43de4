/*
 * Exposes OnEntered as a settable EventHandler property rather than as an event.
 */
using System;

namespace Shared
{
    public interface IChargerListener
    {
        EventHandler OnEntered { get; set; }
    }
}
