/*
 * Declares exporter delegates that write an object through a JsonWriter, one untyped and internal,
 * one generic and public.
 */
using UnityEngine;

internal delegate void ExporterFunc(object obj, JsonWriter writer);
public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
