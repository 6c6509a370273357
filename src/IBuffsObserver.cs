/*
 * Adds to IBuffsBase a way to register a callback for when buffs are ready.
 */
using System;

interface IBuffsObserver : IBuffsBase
{
    void OnBuffsReady(Action callback);
}
