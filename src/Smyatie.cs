/*
 * Dents this object's mesh on hard collisions. Each vertex within radiusDeformate of a contact
 * point is pushed along the local relative velocity by an amount that falls to zero at the radius
 * edge, and the collider is then refreshed.
 */
using UnityEngine;

public class Smyatie : MonoBehaviour {
    private Mesh mesh;
    public float minVelocity = 5f;
    public float radiusDeformate = 0.5f;
    public float multiply = 0.05f;

    void Start () {
        mesh = GetComponent<MeshFilter>().mesh;
    }

    void OnCollisionEnter(Collision other) {
        if (other.relativeVelocity.magnitude > minVelocity) {
            bool flag = false;
            Vector3[] vertices = mesh.vertices;
             for (int i = 0; i < mesh.vertexCount; i++) {
                for (int j=0; j < other.contacts.Length; j++) {
                    Vector3 point= transform.InverseTransformPoint(other.contacts[j].point);
                    Vector3 relativeVelocity = transform.InverseTransformVector(other.relativeVelocity);
                    float distance = Vector3.Distance(point, vertices[i]);
                    if (distance < radiusDeformate) {
                        // Example: radiusDeformate 0.5, distance 0.3 and multiply 0.05 move the
                        // vertex by 0.01 times the relative velocity.
                        Vector3 velocity = relativeVelocity* (radiusDeformate - distance) * multiply;
                        vertices[i] += velocity;
                        flag = true;
                    }
                }
                }
			if (flag) {
				// Mesh.vertices returns a copy, so edits take effect only when assigned back.
				mesh.vertices = vertices;
				mesh.RecalculateNormals();
				mesh.RecalculateBounds();
				GetComponent<MeshCollider>().sharedMesh = mesh;
			}
                }
            }
        }
