using UnityEngine;

public class StageObjectCoin : StageObject
{
    [SerializeField]
    private GameObject model;
    [System.NonSerialized]
    public bool IsGet;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("MarkTest"))
            GetCoin();
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.collider.CompareTag("MarkTest"))
            GetCoin();
    }

    /// <summary>
    /// IsGet makes a second trigger or collision add no extra coin. Each pickup adds the coin rate
    /// (one, three in bonus time) to the on-screen count and to the saved coins, then saves.
    /// </summary>
    public void GetCoin()
    {
        if (IsGet)
            return;
        IsGet = true;
        model.gameObject.SetActive(false);
        GetComponent<ParticleSystem>().Play();
        // Throws if the coin text is not an integer.
        int coinCount = int.Parse(StageUIController.Instance.collectCoinTxt.text);
        coinCount += CoinManager.Instance.IncreaseRate;
        StageUIController.Instance.collectCoinTxt.text = coinCount.ToString();
        CoinManager.Instance.AddCoin(CoinManager.Instance.IncreaseRate);
    }
}
