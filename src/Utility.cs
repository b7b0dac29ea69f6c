using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Utility  {
	

    //This function extends the fucntionality of the type of array, making its items mixed/random
    // can be called as myList.ShuffleList<int>();
    public static void ShuffleList<T>(this IList<T> list) {
        System.Random rng = new System.Random();
        int n = list.Count;
        while (n > 1) {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

}
