using UnityEngine;

public class cs_random {

    public cs_random() { }

    /// <summary>
    /// 取亂數 給機率計算
    /// </summary>
    /// <param name='fTureRate'>
    ///     傳入0 ~ 100的值
    /// </param>
    /// <return>
    ///  回傳是否需要產生
    /// </return>
    public static bool RandomBool(double fTureRate) {
        // The rate is a percentage with 0.01 resolution. For example, 12.345 gives 1234.5, so
        // draws 0 through 1234 succeed, about 12.35%.
        if(fTureRate <= 0){
            return false;
        } else {
            if(fTureRate >= 100){
                return true;
            } else {
                double _val     = (fTureRate * 100);
                return (UnityEngine.Random.Range(0,10000) < _val) ? true : false;
            }    
        }
    }

    /// <summary>
    /// 取亂數 nMin ~ nMax (含兩端)
    /// </summary>
    public static int RandomInt(int nMin, int nMax) {
        return UnityEngine.Random.Range(nMin, nMax + 1);
    }

    /// <summary>
    /// 以種子取亂數 nMin ~ nMax (含兩端), 同一種子得到同一個值
    /// </summary>
    public static int RandomIntBySeed(int nMin, int nMax, int nSeed) {
        return new System.Random(nSeed).Next(nMin, nMax + 1);
    }

    /// <summary>
    /// 把所有的值再打亂一次
    /// </summary>
    /// <param name='vVector'>
    /// Vector.
    /// </param>
    public static void RandomShuffleVectorInt<T>(T[] vVector) {
        // Empty arrays fall through to the loop, which does nothing; a null array throws on
        // Length.
        int _suffle_index       = 0;
        T _item;
        int _vector_count       = vVector.Length;

        //只有一個不可能被選中而打亂
        if(_vector_count == 1){
            return;
        }

        //2個時以一半的機率交換
        if(_vector_count == 2){
            if (RandomBool(50))
            {
                _item = vVector[0];
                vVector[0] = vVector[1];
                vVector[1] = _item;
            }
            return;
        }
        
        // Swaps each slot with a random index from the remaining ones, so every permutation is
        // equally likely.
        for (int _i = 0; _i < _vector_count; _i++)
        {
            // 隨機取出索引值
            _suffle_index = UnityEngine.Random.Range(_i, _vector_count);
            // 依據隨機取出的索引值，將該索引值所儲存的內容跟目前Loop中的索引值內容交換
            _item = vVector[_suffle_index];
            vVector[_suffle_index] = vVector[_i];
            // 將Loop中的索引值內容與隨機的內容交換
            vVector[_i] = _item;
        }
    }
}
