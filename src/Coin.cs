/*
 * When the player touches it, moves the shared revive point here, plays the coin sound, adds 15 to
 * the wallet, spawns the burst effect and destroys itself.
 */
using UnityEngine;
public class Coin : MonoBehaviour {
    [SerializeField]
    private GameObject coinExplosion;

    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player")) {
            Player.revivePoint = gameObject.transform.position;
            Debug.Log("当前复活点：" + Player.revivePoint);
            SoundManager.Instance.Coin();
            Singleton<GameManager>.Instance.wallet.Amount += 15;

            Instantiate(coinExplosion, transform.position, Quaternion.Euler(-90, 0, 0));
            Destroy(gameObject);
        }
    }
}
