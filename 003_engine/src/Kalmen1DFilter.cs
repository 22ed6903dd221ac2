/*
 * Tracks position and velocity along one axis with a Kalman filter that is driven by a known
 * acceleration and corrected by measured positions. The constructor builds the process-noise
 * matrix Q from the time step. Predict advances the state and its 2x2 covariance by one step, and
 * update blends in a measured position, so each step calls predict and then update.
 */
using System;

public sealed class Kalmen1DFilter {
    // time step
    private double mt;
    // Q matrix parts
    private double mt2;
    private double mt2d2;
    private double mt3d2;
    private double mt4d4;
    private double mQa;
    private double mQb;
    private double mQc;
    private double mQd;
    // State
    private double mXa = 0d;
    private double mXb = 0d;
    // Covariance power matrix
    private double mPa;
    private double mPb;
    private double mPc;
    private double mPd;

    public Kalmen1DFilter(double timeStep, double processNoise) {
        mt = timeStep;

        // Q is processNoise squared times g*g', where g = [dt²/2, dt]. For dt 0.1 and processNoise
        // 2 this gives Qa 0.0001, Qb 0.002 and Qd 0.04.
        mt2 = mt * mt;
        mt2d2 = mt2 / 2d; 
        mt3d2 = mt2 * mt / 2d;
        mt4d4 = mt2 * mt2 / 4d; 

        double processNoiseQ = processNoise * processNoise; 

        // Qmatrix
        mQa = processNoiseQ * mt4d4;
        mQb = processNoiseQ * mt3d2;
        mQc = mQb;
        mQd = processNoiseQ * mt2;

        mPa = mQa;
        mPb = mQb;
        mPc = mQc;
        mPd = mQd;

    }

    public void setState(double position, double velocity, double noise) {
        mXa = position;
        mXb = velocity;

        double noiseQ = noise * noise;
        mPa = noiseQ * mt4d4; 
        mPb = noiseQ * mt3d2;
        mPc = mPb;
        mPd = noiseQ * mt2; 
    }

    public void update(double position, double noise) {
        double noiseQ = noise * noise;

        double yResidual = position - mXa;
        // S = H*C*H'+ R
        double s = mPa + noiseQ;
        // This requires S to be nonzero, which holds while the position variance plus the squared
        // measurement noise is positive.
        double invertS = 1d / s;

        // K = C*H'*inv(S)
        double kA = mPa * invertS;
        // Only position is measured, so the gain uses the first column of the covariance, mPa and
        // mPc.
        double kC = mPc * invertS;

        // State update: X = X + K*(Z-H*X1)
        mXa += kA * yResidual;
        mXb += kC * yResidual;

        // State correlation update: C = C - K*H*C
        double cPa = mPa - kA * mPa;
        double cPb = mPb - kA * mPb;
        double cPc = mPc - kC * mPa;
        double cPd = mPd - kC * mPb;
        mPa = cPa;
        mPb = cPb;
        mPc = cPc;
        mPd = cPd;
    }

    public void predict(double acceleration) {
        // X = F*X1 + B*u
        mXa = mXa + mXb * mt + acceleration * mt2d2; 
        mXb = mXb + acceleration * mt;

        // C = F*C*F' + Q
        double cPb = mPd * mt;
        double cPa = mPb + cPb;
        // Expands F*P*F' for F = [1 dt; 0 1] by hand: the position variance gains dt times both
        // cross terms plus dt² times the velocity variance.
        double mPatemp = mPa + mt * (mPc + cPa);
        double mPctemp = mPc + cPb;
        double mPdtemp = mPd;
        mPa = mPatemp + mQa;
        mPb = cPa + mQb;
        mPc = mPctemp + mQc;
        mPd = mPdtemp + mQd; 
    }

    public double getPosition() {
        return mXa;
    }

    public double getVelocity() {
        return mXb;
    }

    public double getAccuracy() {
        // Returns the square root of the velocity variance divided by dt², so it requires a
        // nonzero time step.
        return Math.Sqrt(mPd / mt2);
    }
}
