/*
 * Declares importer delegates that turn a JSON input into a value, one untyped and internal, one
 * generic and public.
 */
using UnityEngine;

internal delegate object ImporterFunc(object input);
public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
