/*
 * Zooms the virtual camera out while either player nears the main camera's viewport edge, and back
 * in while both sit well inside it. Start fetches both players from Main.Inst and gets this
 * object's camera component, which Update then uses every frame.
 */
using Cinemachine;
using UnityEngine;

public class CameraAdapt : MonoBehaviour
{
    public GameObject A;//ボーイの親
    public GameObject B;//イビルの親
    public CinemachineVirtualCamera virtualCamera;//カメラ操作のための変数を設ける

    private void Start()//基本的なメソッド
    {
        A = Main.Inst.PlayerBoy.gameObject;//Startに公開する
        B = Main.Inst.PlayerEvil.gameObject;//Startに公開する

        virtualCamera = GetComponent<CinemachineVirtualCamera>();
    }

    private void Update()
    {
        updateCameraHeight();//カメラ拡大縮小のメソッドを継続して動かす


    }

    public void updateCameraHeight()//カメラ拡大縮小メソッド
    {
        // B と A のビューポート上の位置を計算
        Vector3 viewPosA = Camera.main.WorldToViewportPoint(A.transform.position);//A（ボーイ）B（イビル）のカメラとの位置関係を変数にして公開
        Vector3 viewPosB = Camera.main.WorldToViewportPoint(B.transform.position);//Cameraはとりあえずメイン空間カメラを呼び出している

        // Viewport coordinates run from 0 to 1 across the screen, so a player at x 0.9 or y 0.1
        // counts as near the edge.
        if (viewPosA.x <= 0.12 || viewPosA.x >= 0.88 || viewPosA.y <= 0.15 || viewPosA.y >= 0.75
            || viewPosB.x <= 0.12 || viewPosB.x >= 0.88 || viewPosB.y <= 0.15 || viewPosB.y >= 0.75)//もしボーイとイビルのカメラとの距離が上側のパラメータを超えたら
        {
            // The step is fixed per frame, so zoom speed follows the frame rate.
            virtualCamera.m_Lens.OrthographicSize += 0.01f;//カメラのズーム（拡大縮小）をする
        }
        else
        {
            // This inner band is narrower than the edge band above, so between the two bands the
            // size holds still instead of flickering. Shrinking also stops once the size reaches
            // 5.
            if (virtualCamera.m_Lens.OrthographicSize > 5.0f && viewPosA.x >= 0.16 && viewPosA.x <= 0.84 && viewPosA.y >= 0.20 && viewPosA.y <= 0.7
                && viewPosB.x >= 0.16 && viewPosB.x <= 0.84 && viewPosB.y >= 0.20 && viewPosB.y <= 0.7)
            {
                virtualCamera.m_Lens.OrthographicSize -= 0.01f;
            }
        }
    }
}
