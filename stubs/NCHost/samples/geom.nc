(011 sample_geom: lines and arcs computed by the plug-in)
N10 G17 G90 G0 X0. Y0. Z10.
N20 G1 Z-1. F200.
N30 X50.
N40 G3 X60. Y10. I0. J10.
N50 G2 X70. Y0. R10.
N60 G18 G2 X80. Z-11. I5. K-5.
N70 G17 G91 G1 X10. Y10.
N80 G90 G53 Z100.
