/*
 * Raises each wall raiseHeight above its start position while a countdown of seconds runs, and
 * eases it back after. addSeconds extends the countdown and flags the bonus dropper if it still
 * has coins to drop. setWallMode gives every wall one material.
 */
using UnityEngine;
using System.Collections.Generic;

public class WallController : MonoBehaviour {

    public enum wallMode {
        Normal,
        Odie,
        Arlene,
        Orson,
    };

    public BonusDropper bonusDropper;
    public List<Transform> walls;
    public Material matNormal, matOdie, matArlene, matOrson;
    public float raiseHeight = 2.5f;

    public float wallUpTime = 0f;

    /// <summary>
    /// Holds one rest position per wall at the same index, filled in Start; Update reads it by the
    /// walls index, so walls must not grow after Start.
    /// </summary>
    private List<Vector3> _restPos;

    void Start () {
        this._restPos = new List<Vector3> ();
        foreach ( Transform tf in this.walls ) {
            this._restPos.Add ( tf.position );
        }
    }

    void Update () {
        if ( this.wallUpTime > 0f ) {
            // Time.deltaTime is scaled by Time.timeScale, so dividing by it gives unscaled time:
            // at timeScale 0.5 a 0.01 s frame takes 0.02 s off.
            this.wallUpTime = Mathf.Max ( this.wallUpTime - Time.deltaTime / Time.timeScale, 0f );
        }
        for ( int i = 0; i < this.walls.Count; i++ ) {
            Vector3 targetPos = this._restPos[i];
            if ( this.wallUpTime > 0f ) {
                targetPos += Vector3.up * this.raiseHeight;
            }
            this.walls[i].position = Vector3.Lerp ( this.walls[i].position, targetPos, Time.deltaTime * 5 );
        }
    }

    public void addSeconds ( int seconds ) {
        this.wallUpTime += seconds;
        if ( this.bonusDropper.numCoinsToDrop () > 0 ) {
            this.bonusDropper.usedWallAtBonus = true;
        }
    }

    public void setWallMode ( wallMode mode ) {
        Material mat = this.matNormal;
        switch ( mode ) {
            case wallMode.Odie: mat = this.matOdie; break;
            case wallMode.Arlene: mat = this.matArlene; break;
            case wallMode.Orson: mat = this.matOrson; break;
        }
        foreach ( Transform tf in this.walls ) {
            tf.renderer.material = mat;
        }
    }
}
