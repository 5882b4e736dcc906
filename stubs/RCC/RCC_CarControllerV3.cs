// Stand-in for Realistic Car Controller's RCC_CarControllerV3 (no Unity here): a plain car on its Rigidbody, with the fuel tank, the engine switch, the game's drag stops and a simple drive input.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float fuelTank = 62f;
    public float fuelTankCapacity = 62f;

    public bool engineRunning = true;

    // Drive input (-1..1; brake and handbrake 0..1). Written by whoever drives the car (the start's commands).
    public float throttleInput;
    public float steerInput;
    public float brakeInput;
    public float handbrakeInput;

    [SerializeField] private float maxSpeed = 30f;       // m/s
    [SerializeField] private float acceleration = 8f;    // m/s per second at full throttle
    [SerializeField] private float brakeDeceleration = 15f;
    [SerializeField] private float steerRate = 60f;      // degrees per second at full lock

    // The game's own drag values: 0.05 while driving (GameManager.CarBrake, FuelStation), 5 slows the
    // car to a halt (FuelStation), 60 holds it in place (RepairShop).
    private const float DrivingDrag = 0.05f;
    private const float StoppingDrag = 5f;
    private const float HoldingDrag = 60f;

    private Rigidbody rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
    }

    public void StartEngine()
    {
        engineRunning = true;
    }

    // Mission failed: the car is held where it is.
    public void StopForMissionFailDragg()
    {
        ClearInput();
        if (rigid)
            rigid.drag = HoldingDrag;
    }

    // Drop point / passenger boarding: the car slows to a halt.
    public void StopWithDrag()
    {
        ClearInput();
        if (rigid)
            rigid.drag = StoppingDrag;
    }

    // Back to the normal driving drag.
    public void FinishTheDragg()
    {
        if (rigid)
            rigid.drag = DrivingDrag;
    }

    void FixedUpdate()
    {
        if (!rigid)
            rigid = GetComponent<Rigidbody>();
        if (!rigid || rigid.isKinematic)
            return;

        Vector3 velocity = rigid.velocity;
        float speed = Vector3.Dot(velocity, transform.forward);
        float dt = Time.fixedDeltaTime;

        if (engineRunning)
            speed += Mathf.Clamp(throttleInput, -1f, 1f) * acceleration * dt;

        float braking = Mathf.Clamp01(Mathf.Max(brakeInput, handbrakeInput)) * brakeDeceleration * dt;
        speed = Mathf.MoveTowards(speed, 0f, braking);
        speed = Mathf.Clamp(speed, -maxSpeed, maxSpeed);

        // Steering turns the car only while it rolls, the way round it rolls.
        if (Mathf.Abs(speed) > 0.01f)
            transform.Rotate(0f, Mathf.Clamp(steerInput, -1f, 1f) * steerRate * Mathf.Sign(speed) * dt, 0f);

        Vector3 planar = transform.forward * speed;
        rigid.velocity = new Vector3(planar.x, velocity.y, planar.z);
    }

    private void ClearInput()
    {
        throttleInput = 0f;
        steerInput = 0f;
        brakeInput = 0f;
        handbrakeInput = 0f;
    }
}
