/*
 * Damps a rigidbody's motion in a coroutine that loops while the component is enabled, with each
 * pass spanning two physics steps. Each pass compares the velocity with the one kept from the
 * previous pass and pulls sudden jumps back. It also caps yaw spin, eases each axis of a blocked
 * bot's velocity into the range -1 to 1, and freezes a trailer's rotation while its towing car
 * stands still. OnEnable caches the components and starts the loop, and OnDisable stops it.
 */
using System;
using System.Collections;
using UnityEngine;

public class KostilBody:MonoBehaviour{
	public Rigidbody SelfRigidbody;
	/// <summary>
	/// Velocity that the blocked-bot easing blends from; it is refreshed after each easing pass.
	/// </summary>
	private Vector3 currentVel;
	private CarEvacuation carEv;
	public Vector3 curentVelosVector3 = default(Vector3);
	public Vector3 oldVelosVector3 = default(Vector3);
	public float RangeLimitChange = 0.5f;
	public float downChange = 0.9f;
	public float angularChange = 0.1f;
	public bool isTrailer;
	public Rigidbody carRigidbody;
	public bool isBot=true;
	
	void OnEnable(){
		carEv=GetComponent<CarEvacuation>();
		SelfRigidbody=GetComponent<Rigidbody>();
		currentVel=SelfRigidbody.velocity;
		StartCoroutine(updte());
	}
	
	// OnEnable starts the loop again.
	void OnDisable(){
		StopAllCoroutines();
	}
	
	IEnumerator updte () {
		while (true) {
			
			curentVelosVector3 = this.SelfRigidbody.velocity;
			yield return new WaitForFixedUpdate();
			
			// Example with RangeLimitChange 0.5 and downChange 0.9: old (10,0,0) and read
			// (10.7,0,0) give 0.7, so velocity becomes (9,0,0); a read of (11.2,0,0) gives 1.2, at
			// least twice the limit, so it becomes (8.1,0,0).
			float _distansDelta = Vector3.Distance(this.oldVelosVector3, this.curentVelosVector3);
			if(_distansDelta > RangeLimitChange) {
				if(_distansDelta < RangeLimitChange*2) {
					
					this.SelfRigidbody.velocity = new Vector3(this.oldVelosVector3.x* this.downChange, this.oldVelosVector3.y* this.downChange, this.oldVelosVector3.z* this.downChange);
				} else {
					this.SelfRigidbody.velocity = new Vector3(this.oldVelosVector3.x* this.downChange* this.downChange, this.oldVelosVector3.y* this.downChange* this.downChange, this.oldVelosVector3.z* this.downChange* this.downChange);
				}
				
			}
			// Stored after any correction, so the next pass measures the jump against the
			// corrected velocity.
			this.oldVelosVector3 = this.SelfRigidbody.velocity;
			
			if(this.SelfRigidbody.angularVelocity.y > angularChange) {
				this.SelfRigidbody.angularVelocity = new Vector3(this.SelfRigidbody.angularVelocity.x, angularChange, this.SelfRigidbody.angularVelocity.z);
			}if(this.SelfRigidbody.angularVelocity.y < -angularChange) {
				this.SelfRigidbody.angularVelocity = new Vector3(this.SelfRigidbody.angularVelocity.x, -angularChange, this.SelfRigidbody.angularVelocity.z);
			}
			
			if(carEv&&carEv.block){
				
				if(isBot){ 
					// Runs only when the axis speed magnitudes differ by more than 0.01; e.g.
					// currentVel.x 0.5 and velocity.x 3 give 0.5125, and the clamp keeps any eased
					// axis within -1 to 1.
					if(Mathf.Abs( Mathf.Abs(currentVel.x)-Mathf.Abs(SelfRigidbody.velocity.x))>0.01f){
						float _newVel = Mathf.Lerp(currentVel.x, SelfRigidbody.velocity.x, 0.005f);
						_newVel = Mathf.Clamp(_newVel,-1f,1f);
						SelfRigidbody.velocity=new Vector3(_newVel,SelfRigidbody.velocity.y,SelfRigidbody.velocity.z);
					}}
				if(isBot){ 
					if(Mathf.Abs( Mathf.Abs(currentVel.y)-Mathf.Abs(SelfRigidbody.velocity.y))>0.01f){
						float _newVel = Mathf.Lerp(currentVel.y, SelfRigidbody.velocity.y, 0.005f);
						_newVel = Mathf.Clamp(_newVel,-1f,1f);
						SelfRigidbody.velocity=new Vector3(SelfRigidbody.velocity.x,_newVel,SelfRigidbody.velocity.z);
					}}
				if(isBot){ 
					if(Mathf.Abs( Mathf.Abs(currentVel.z)-Mathf.Abs(SelfRigidbody.velocity.z))>0.01f){
						float _newVel = Mathf.Lerp(currentVel.z, SelfRigidbody.velocity.z, 0.005f);
						_newVel = Mathf.Clamp(_newVel,-1f,1f);
						SelfRigidbody.velocity=new Vector3(SelfRigidbody.velocity.x,SelfRigidbody.velocity.y,_newVel);
					}}
				
				
				
				currentVel=SelfRigidbody.velocity;
			}
			// Rounding to two decimals makes a towing car with forward speed under 0.005 count as
			// stopped, and the trailer's rotation is frozen then.
			if(isTrailer&&carRigidbody!=null&&Math.Round(carRigidbody.transform.InverseTransformDirection(carRigidbody.velocity).z,2)==0){
				SelfRigidbody.angularVelocity=Vector3.zero;
				SelfRigidbody.freezeRotation=true;
			}else{
				SelfRigidbody.freezeRotation=false;
			}
			
			yield return new WaitForFixedUpdate();
		}
	}
}
