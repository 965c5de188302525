/*
 * Plays footstep sounds when this foot's trigger touches ground, choosing the clip by the ground's
 * tag and by sand, water and snow flags kept from zone triggers. For the player's foot, a step
 * sounds only while moving and not crouched, and Update enforces a cooldown between steps that is
 * shorter while running. Water steps also show a splash object for half a second.
 */
using UnityEngine;

public class LeftFoot : MonoBehaviour {

public AudioClip[] audio;
public GameObject player;
public Transform players;
public AudioSource source;
public bool isplayer;
public GameObject[] nogi;

/// <summary>
/// Ground flags are set on entering and cleared on leaving Sand, Water or Water1, and ColdPlaces
/// zones; they choose the clip on later contacts.
/// </summary>
public bool vpeske;
public bool vvode;
public bool vsnegu;
/// <summary>
/// Seconds until the next player step may sound: 0.7 when walking and 0.25 when running.
/// </summary>
public float timer = 0.7f;

public bool uskor;
public bool rab;
/// <summary>
/// mojno allows a step sound and da marks that one has played and the cooldown is running. A step
/// clears mojno and sets da, and Update restores mojno once timer runs out.
/// </summary>
bool mojno = true;
private bool da;

public bool mp;
GameObject wat;
float del;
	void Start()
	{
player = GameObject.Find("GGs");
players = player.transform;
if (!isplayer){
// Non-player feet stop running Update, but Unity still sends trigger messages to disabled scripts,
// so their OnTriggerEnter branch keeps playing sounds.
gameObject.GetComponent<LeftFoot>().enabled = false;
}

if ((isplayer) && (!mp))
{
// The splash object is the parent's sixth child, so the player's foot outside multiplayer needs it
// kept at index 5.
wat = transform.parent.GetChild(5).gameObject;
}


}



void Update()
{
if (!player.GetComponent<gg_anims>())
{
if (da)
{
// Counts down by the frame time, so the cooldown lasts the same at any frame rate.
timer -= Time.deltaTime;
if (timer <= 0)
{
if (player.GetComponent<gg_anim>().uskor == 0)
{
timer = 0.7f;
}
if (player.GetComponent<gg_anim>().uskor == 1)
{
timer = 0.25f;
}
mojno = true;
da = false;
}
}

if ((isplayer) && (!mp) && (wat.activeInHierarchy))
{
del -= Time.deltaTime;
if (del <= 0)
{
wat.SetActive(false);
}
}

// Entering or leaving the Run state resets the cooldown at once, so a change of speed takes effect
// without waiting for the current timer.
if (!uskor)
{
if (player.GetComponent<gg_anim>().animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
{
timer = 0.25f;
uskor = true;
}
}

if (uskor)
{
if (!player.GetComponent<gg_anim>().animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
{
timer = 0.7f;
uskor = false;
}
}
}

if (player.GetComponent<gg_anims>())
{
if (da)
{
timer -= Time.deltaTime;
if (timer <= 0)
{
if (player.GetComponent<gg_anims>().uskor == 0)
{
timer = 0.7f;
}
if (player.GetComponent<gg_anims>().uskor == 1)
{
timer = 0.25f;
}
mojno = true;
da = false;
}
}

if ((isplayer) && (!mp) && (wat.activeInHierarchy))
{
del -= Time.deltaTime;
if (del <= 0)
{
wat.SetActive(false);
}
}

if (!uskor)
{
if (player.GetComponent<gg_anims>().animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
{
timer = 0.25f;
uskor = true;
}
}

if (uskor)
{
if (!player.GetComponent<gg_anims>().animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
{
timer = 0.7f;
uskor = false;
}
}
}
}


void OnTriggerEnter (Collider other){

if (!isplayer)
{
// Other characters' feet sound only within 25 units of the player.
if (Vector3.Distance(transform.position, players.position) < 25)
{
if ((other.tag == "Grass")  && (vpeske) && (!this.vvode))
{
source.Stop();
// The int overload of Random.Range excludes its maximum, so each pair picks one clip: 0 for grass,
// 2 for wood, 4 for sand, 6 for water and 8 for cold places.
source.PlayOneShot(audio[UnityEngine.Random.Range(4,5)], 0.15f);
}
else
if ((other.tag == "Grass")  && (!this.vvode))
{
source.Stop();
source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)], 0.4f);
}

if (other.tag == "Wood")
{
source.Stop();
source.PlayOneShot(audio[UnityEngine.Random.Range(2,3)], 0.15f);
}
if (vsnegu)
{
source.Stop();
source.PlayOneShot(audio[UnityEngine.Random.Range(8,9)], 0.2f);
}

// Flags change between the two groups of checks, so a contact that also enters a zone sounds once
// with the old flags and again with the new ones.
if (other.tag == "Sand")
 {
 vpeske = true;
 }

if ((other.tag == "Water") || (other.tag == "Water1"))
 {
 this.vvode = true;
 }


if (other.GetComponent<ColdPlaces>())
 {
vsnegu = true;
 }


if ((other.tag == "Grass")  && (vpeske) && (!this.vvode))
{
source.Stop();
source.PlayOneShot(audio[UnityEngine.Random.Range(4,5)], 0.15f);
}
else
if ((other.tag == "Grass")  && (!this.vvode))
{
source.Stop();
source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)], 0.4f);
}


if ((other.tag == "Grass") && (this.vvode))
{
source.Stop();
source.PlayOneShot(audio[UnityEngine.Random.Range(6,7)], 0.4f);
}
else
if ((other.tag == "Grass")  && (!this.vvode))
{
source.Stop();
source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)], 0.4f);
}
}
}

if (isplayer)
{

if (rab)
{

if (!player.GetComponent<gg_anims>())
{
if (other.tag == "Wood")
{

if ((player.GetComponent<gg_anim>().prisel == 0) && (player.GetComponent<gg_anim>().dvig == 1) && (mojno))
{
 source.Stop();
 source.PlayOneShot(audio[UnityEngine.Random.Range(2,3)], 0.15f);
mojno = false; 
da = true; 
}
}





// Sand steps also need onWall to be false, and the sand check comes first so a sandy grass contact
// never falls through to the plain grass clip.
if ((other.tag == "Grass")  && (vpeske) && (player.GetComponent<gg_anim>().prisel == 0) && (!player.GetComponent<gg_anim>().onWall) && (!this.vvode) && (player.GetComponent<gg_anim>().dvig == 1) && (mojno))
{
 source.Stop();
 source.PlayOneShot(audio[UnityEngine.Random.Range(4,5)], 0.15f);
mojno = false; 
da = true; 
}
else
if ((other.tag == "Grass") && (player.GetComponent<gg_anim>().prisel == 0) && (!this.vvode) && (player.GetComponent<gg_anim>().dvig == 1) && (mojno))
{
  source.Stop();
  source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)], 0.4f);

mojno = false; 
da = true; 
}


// Water steps skip the Stop call and also need gg_anim's own vvode to be false; outside
// multiplayer they show the splash, and del gives it 0.5 seconds, which Update counts down before
// hiding it.
if ((other.tag == "Grass") && (this.vvode)  && (!player.GetComponent<gg_anim>().onWall) && (player.GetComponent<gg_anim>().dvig == 1) && (!player.GetComponent<gg_anim>().vvode) && (mojno))
{
 source.PlayOneShot(audio[UnityEngine.Random.Range(6,7)], 0.4f);
mojno = false; 
da = true; 
if ((!mp) && (!wat.activeInHierarchy))
{
wat.SetActive(true);
}
del = 0.5f;
}
else
if ((other.tag == "Grass") && (player.GetComponent<gg_anim>().prisel == 0) && (!this.vvode) && (player.GetComponent<gg_anim>().dvig == 1) && (mojno))
{
  source.Stop();
  source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)], 0.4f);
mojno = false; 
da = true; 
}

if ((vsnegu) && (player.GetComponent<gg_anim>().dvig == 1) && (mojno))
{
 source.Stop();
 source.PlayOneShot(audio[UnityEngine.Random.Range(8,9)], 0.4f);
mojno = false; 
da = true; 
}
}



if (player.GetComponent<gg_anims>())
{
if (other.tag == "Wood")
{

if ((player.GetComponent<gg_anims>().prisel == 0) && (player.GetComponent<gg_anims>().dvig == 1) && (mojno))
{
 source.Stop();
 source.PlayOneShot(audio[UnityEngine.Random.Range(2,3)], 0.15f);
mojno = false; 
da = true; 
}
}





if ((other.tag == "Grass")  && (vpeske) && (player.GetComponent<gg_anims>().prisel == 0) && (!player.GetComponent<gg_anims>().onWall) && (!this.vvode) && (player.GetComponent<gg_anims>().dvig == 1) && (mojno))
{
 source.Stop();
 source.PlayOneShot(audio[UnityEngine.Random.Range(4,5)], 0.15f);
mojno = false; 
da = true; 
}
else
if ((other.tag == "Grass") && (player.GetComponent<gg_anims>().prisel == 0) && (!this.vvode) && (player.GetComponent<gg_anims>().dvig == 1) && (mojno))
{
  source.Stop();
  source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)], 0.4f);
mojno = false; 
da = true; 
}


if ((other.tag == "Grass") && (this.vvode)  && (!player.GetComponent<gg_anims>().onWall) && (player.GetComponent<gg_anims>().dvig == 1) && (!player.GetComponent<gg_anims>().vvode) && (mojno))
{
 source.PlayOneShot(audio[UnityEngine.Random.Range(6,7)], 0.4f);
mojno = false; 
da = true; 
if ((!mp) && (!wat.activeInHierarchy))
{
wat.SetActive(true);
}
del = 0.5f;
}
else
if ((other.tag == "Grass") && (player.GetComponent<gg_anims>().prisel == 0) && (!this.vvode) && (player.GetComponent<gg_anims>().dvig == 1) && (mojno))
{
  source.Stop();
  source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)], 0.4f);
mojno = false; 
da = true; 
}

if ((vsnegu) && (player.GetComponent<gg_anims>().dvig == 1) && (mojno))
{
 source.Stop();
 source.PlayOneShot(audio[UnityEngine.Random.Range(8,9)], 0.4f);
mojno = false; 
da = true; 
}
}
}



// For the player the sand flag is set only while not crouched, whereas leaving sand clears it in
// any pose.
if ((!player.GetComponent<gg_anims>()) && (other.tag == "Sand") && (player.GetComponent<gg_anim>().prisel == 0))
 {
 vpeske = true;
 }

if ((player.GetComponent<gg_anims>()) && (other.tag == "Sand") && (player.GetComponent<gg_anims>().prisel == 0))
 {
 vpeske = true;
 }


if ((other.tag == "Water") || (other.tag == "Water1"))
 {
 this.vvode = true;
 }


if (other.GetComponent<ColdPlaces>())
 {
vsnegu = true;
 }

}
}


void OnTriggerExit (Collider other){
if (other.tag == "Sand")
 {
 vpeske = false;
 }

if ((other.tag == "Water") || (other.tag == "Water1"))
 {
 this.vvode = false;
 }


if (other.GetComponent<ColdPlaces>())
 {
vsnegu = false;
 }
}







}
