/*
 * Applies hazard and weapon damage to a player that carries either a gg_anims or a gg_anim
 * component; every handler tests for gg_anims first to pick which one to change. A Death-tagged
 * trigger sets vogne and plays a sound, Update drains HP while vogne holds, and leaving the
 * trigger clears it. Weapon triggers take HP by tag, scaled down by zah, and at zah 2 a hit can be
 * parried instead by spending Vinos. Leaving a "Перепрыг" trigger removes that wall from walls and
 * clears prig once none remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dopdatch : MonoBehaviour {

  public GameObject player;
  gg_anim gg;
  gg_anims ggs;
	// Use this for initialization
	void Start () {
   // Comparing the component with false uses Unity's object-to-bool test, so this is true when
   // gg_anims is absent; only the matching field is cached and the other stays null, which is why
   // every handler repeats the test.
   if(player.GetComponent<gg_anims>()==false){
     gg=player.GetComponent<gg_anim>();
   }
   if(player.GetComponent<gg_anims>()==true){
     ggs=player.GetComponent<gg_anims>();
   }
	  }
	
	// Update is called once per frame
	void Update () {
    if(player.GetComponent<gg_anims>()==false){
    // Fire damage scales with Level: a tenth of Level per second, whatever the frame rate.
    if(gg.vogne==true){gg.HP-=Time.deltaTime/10*gg.Level;}
   }
   if(player.GetComponent<gg_anims>()==true){
    if(ggs.vogne==true){ggs.HP-=Time.deltaTime/10*ggs.Level;}
   }
	}
  void OnTriggerEnter(Collider other)
{

  if(player.GetComponent<gg_anims>()==false){
   // Fire starts only when this object itself is tagged Player; the sound is audio[3] at quarter
   // volume through gg.source.
   if(other.tag=="Death"&&this.tag=="Player"){gg.vogne=true;gg.source.GetComponent<AudioSource>().PlayOneShot(gg.audio[3],0.25f);}

   // zah 0 takes the full hit (axe 0.12, sword 0.15, arrow 0.05) and zah 1 takes less (0.08, 0.1,
   // 0.04); the Uron reaction plays only when Gallop is false and onWall is false.
   if(gg.zah==0){
     if(other.tag=="ToporBandita"){gg.HP-=0.12f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&gg.onWall==false){gg.animator.SetTrigger("Uron");}}
     if(other.tag=="SwordRic"){gg.HP-=0.15f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&gg.onWall==false){gg.animator.SetTrigger("Uron");}}
     if(other.tag=="Arrow"){gg.HP-=0.05f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&gg.onWall==false){gg.animator.SetTrigger("Uron");}}
   }
   else if(gg.zah==1){
     if(other.tag=="ToporBandita"){gg.HP-=0.08f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&gg.onWall==false){gg.animator.SetTrigger("Uron");}}
     if(other.tag=="SwordRic"){gg.HP-=0.1f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&gg.onWall==false){gg.animator.SetTrigger("Uron");}}
     if(other.tag=="Arrow"){gg.HP-=0.04f;; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&gg.onWall==false){gg.animator.SetTrigger("Uron");}}
   }
   else if(gg.zah==2){
     // Mask for layer 9 only; the ray starts one transform.up above the pivot, lowered 0.2 on
     // world y, and reaches 1.5 units forward.
     int d=1<<9;
     if(other.tag=="ToporBandita"){
       // With najat at 0 or 1, exactly one of these two tests passes. For example, Vinos 0.7 with
       // a layer-9 hit ahead drops to 0.2 and triggers Otraj instead of losing 0.04 HP.
       if(gg.Vinos<0.6f||(!Physics.Raycast(transform.position+transform.up-new Vector3(0,0.2f,0),transform.forward,1.5f,d)&&gg.targetsyst.GetComponent<TargetSystem>().najat==0)){gg.HP-=0.04f;}
       // && binds tighter than ||, so this reads as (Vinos ≥ 0.6 and a ray hit) or (Vinos ≥ 0.6
       // and najat 1).
       if(gg.Vinos>=0.6f&&Physics.Raycast(transform.position+transform.up-new Vector3(0,0.2f,0),transform.forward,1.5f,d)||gg.Vinos>=0.6f&&gg.targetsyst.GetComponent<TargetSystem>().najat==1){ gg.Vinos-=0.5f; gg.animator.SetTrigger("Otraj");}
    }
     if(other.tag=="SwordRic"){
       if(gg.Vinos<0.6f||(!Physics.Raycast(transform.position+transform.up-new Vector3(0,0.2f,0),transform.forward,1.5f,d)&&gg.targetsyst.GetComponent<TargetSystem>().najat==0)){gg.HP-=0.05f;}
       // A sword parry costs 0.6, so Vinos 0.7 falls to 0.1.
       if(gg.Vinos>=0.6f&&Physics.Raycast(transform.position+transform.up-new Vector3(0,0.2f,0),transform.forward,1.5f,d)||gg.Vinos>=0.6f&&gg.targetsyst.GetComponent<TargetSystem>().najat==1){ gg.Vinos-=0.6f; gg.animator.SetTrigger("Otraj");}
    }
     // Arrows cannot be parried at zah 2 and always take 0.04.
     if(other.tag=="Arrow"){gg.HP-=0.04f;}
       }
     }
  // The same rules for a gg_anims player, using ggs and its own mask d2.
  if(player.GetComponent<gg_anims>()==true){
   if(other.tag=="Death"&&this.tag=="Player"){ggs.vogne=true;ggs.source.GetComponent<AudioSource>().PlayOneShot(ggs.audio[3],0.25f);}

   if(ggs.zah==0){
     if(other.tag=="ToporBandita"){ggs.HP-=0.12f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&ggs.onWall==false){ggs.animator.SetTrigger("Uron");}}
     if(other.tag=="SwordRic"){ggs.HP-=0.15f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&ggs.onWall==false){ggs.animator.SetTrigger("Uron");}}
     if(other.tag=="Arrow"){ggs.HP-=0.05f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&ggs.onWall==false){ggs.animator.SetTrigger("Uron");}}
   }
   else if(ggs.zah==1){
     if(other.tag=="ToporBandita"){ggs.HP-=0.08f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&ggs.onWall==false){ggs.animator.SetTrigger("Uron");}}
     if(other.tag=="SwordRic"){ggs.HP-=0.1f; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&ggs.onWall==false){ggs.animator.SetTrigger("Uron");}}
     if(other.tag=="Arrow"){ggs.HP-=0.04f;; if(player.GetComponent<Animator>().GetBool("Gallop")==false&&ggs.onWall==false){ggs.animator.SetTrigger("Uron");}}
   }
   else if(ggs.zah==2){
    int d2=1<<9;
     if(other.tag=="ToporBandita"){
      if(ggs.Vinos<0.6f||(!Physics.Raycast(transform.position+transform.up-new Vector3(0,0.2f,0),transform.forward,1.5f,d2)&&ggs.targetsyst.GetComponent<TargetSystem>().najat==0)){ggs.HP-=0.04f;}
      if(ggs.Vinos>=0.6f&&Physics.Raycast(transform.position+transform.up-new Vector3(0,0.2f,0),transform.forward,1.5f,d2)||ggs.Vinos>=0.6f&&ggs.targetsyst.GetComponent<TargetSystem>().najat==1){ggs.Vinos-=0.5f;ggs.animator.SetTrigger("Otraj");}}
     if(other.tag=="SwordRic"){
       if(ggs.Vinos<0.6f||(!Physics.Raycast(transform.position+transform.up-new Vector3(0,0.2f,0),transform.forward,1.5f,d2)&&ggs.targetsyst.GetComponent<TargetSystem>().najat==0)){ggs.HP-=0.05f;}
       if(ggs.Vinos>=0.6f&&Physics.Raycast(transform.position+transform.up-new Vector3(0,0.2f,0),transform.forward,1.5f,d2)||ggs.Vinos>=0.6f&&ggs.targetsyst.GetComponent<TargetSystem>().najat==1){ggs.Vinos-=0.6f;ggs.animator.SetTrigger("Otraj");}}
     if(other.tag=="Arrow"){ggs.HP-=0.04f;}
    }
  }
 }
 

 
 void OnTriggerExit(Collider other)
{
   if(player.GetComponent<gg_anims>()==false){
     if(other.tag=="Перепрыг"){
    // Drops the exited wall object from walls; prig is cleared once the list is empty.
    if(gg.walls.Count>0){
      for(int i=0;i<gg.walls.Count;i++){
        if(gg.walls[i]==other.gameObject){gg.walls.Remove(gg.walls[i]);}
      }
    }
    if(gg.walls.Count<=0){gg.prig=false;}
   }
   // Leaving the fire clears vogne, stops gg.source and sets ogon to 1 and ogon2 to 19.
   if(other.tag=="Death"&&this.tag=="Player"){gg.vogne=false;gg.source.Stop();gg.ogon=1;gg.ogon2=19;}
   }
   if(player.GetComponent<gg_anims>()==true){
    if(other.tag=="Перепрыг"){
    if(ggs.walls.Count>0){
      for(int i=0;i<ggs.walls.Count;i++){
        if(ggs.walls[i]==other.gameObject){ggs.walls.Remove(ggs.walls[i]);}
      }
    }
    if(ggs.walls.Count<=0){ggs.prig=false;}
   }
   if(other.tag=="Death"&&this.tag=="Player"){ggs.vogne=false;ggs.source.Stop();ggs.ogon=1;ggs.ogon2=19;}
   }
 }
}
