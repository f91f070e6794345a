; 002 sample_dc: drilling cycles, CYCLE <n>(<clearance>,<final level>,...)
CYCLE 1(200,80)
CYCLE 2(0,-120,,0.5)
