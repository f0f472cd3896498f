/*
 * Shuffles any IList in place with Fisher–Yates, walking from the end and swapping each position
 * with a random index at or below it. For four items, position 3 swaps with 0 to 3, then 2 with 0
 * to 2, then 1 with 0 to 1. Lists of zero or one item are unchanged.
 */
using System.Collections.Generic;
using System;

public static class Mixing
{
    public static void Shuffle<T>(this IList<T> list)
    {
        System.Random rand = new System.Random();

        int countList = list.Count;

        while (countList > 1)
        {
            countList--;
            int randomIndex = rand.Next(countList + 1);
            T value = list[randomIndex];
            list[randomIndex] = list[countList];
            list[countList] = value;

        }
    }

}
