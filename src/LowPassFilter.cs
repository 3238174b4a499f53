/*
 * Smooths a stream of T values with a weighted sum over the last sampleSize inserts. The weights
 * are sampled from an AnimationCurve and normalized to sum to 1. The caller supplies scale, add
 * and the additive identity, so T need not be numeric. Insert writes into a ring buffer and drops
 * the cached result, and GetValue recomputes only when no cached value is held.
 */
using System;
using UnityEngine;

public class LowPassFilter<T> {
    private T[] valueSamples;
    private Algebraic.QuickOption<T> cachedValue;
    private Func<float, T, T> scale;
    private Func<T, T, T> add;
    private T additiveIdentity;
    private float[] weightSamples;
    private int sampleSize;
    private int dataStart;

    public LowPassFilter(
        Func<float, T, T> scale, 
        Func<T, T, T> add,
        T additiveIdentity,
        AnimationCurve weightCurve, 
        int sampleSize) {
        this.scale = scale;
        this.add = add;
        this.additiveIdentity = additiveIdentity;
        this.sampleSize = sampleSize;
        dataStart = sampleSize - 1;

        valueSamples = new T[sampleSize];
        weightSamples = new float[sampleSize];
        float sum = 0;
        cachedValue = default(Algebraic.QuickOption<T>);
        for (int i = 0; i < sampleSize; ++i) {
            // Each weight averages the curve at both ends of its slice of [0,1]. With sampleSize 2
            // and the curve y = x this gives 0.25 and 0.75, which already sum to 1, so the newest
            // sample gets 0.75.
            float weight = (weightCurve.Evaluate((float)(i) / sampleSize) + weightCurve.Evaluate((float)(i + 1) / sampleSize)) / 2f;
            weightSamples[i] = weight;
            sum += weight;
        }
        // Also reached when sampleSize is 0, because no weight is added.
        if (sum <= 0) {
            throw new System.ArgumentException(
                $"Input curve must have a non-zero total area.\nTotal Weight: {sum}",
                nameof(weightCurve)
                );
        }
        for (int i = 0; i < sampleSize; ++i) {
            weightSamples[i] /= sum;
        }
    }

    public void Insert(T newValue) {
        valueSamples[dataStart--] = newValue;
        if (dataStart < 0) {
            dataStart += sampleSize;
        }
        cachedValue = default(Algebraic.QuickOption<T>);
    }

    public T GetValue() {
        if (cachedValue.TryGetValue(out var value)) {
            return value;
        }
        // Slots not yet written still hold default(T) and take their weight like real samples.
        T tmp = additiveIdentity;
        for (int i = 0; i < sampleSize; ++i) {
            // The ring is filled backwards, so stepping down from dataStart runs from the oldest
            // sample (weight position i = 0) to the newest (i = sampleSize - 1).
            int j = (dataStart - i + sampleSize) % sampleSize;
            tmp = add(scale(weightSamples[i], valueSamples[j]),tmp);
        }
        cachedValue = new Algebraic.QuickOption<T>(tmp);
        return tmp;
    }
}
